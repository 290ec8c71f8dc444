/*
 * Empty component whose only shown role is implementing IReceptacleRobot.
 */
using UnityEngine;

public class ReceptacleRobot : MonoBehaviour, IReceptacleRobot
{
}
