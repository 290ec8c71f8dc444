/*
 * Empty component whose only shown role is implementing IReceptacleArrosoir.
 */
using UnityEngine;

public class ReceptacleArrosoir : MonoBehaviour, IReceptacleArrosoir
{
}
