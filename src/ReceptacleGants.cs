/*
 * Empty component whose only shown role is implementing IReceptacleGants.
 */
using UnityEngine;

public class ReceptacleGants : MonoBehaviour, IReceptacleGants
{
}
