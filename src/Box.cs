/*
 * Empty component whose only shown role is implementing the IBox interface.
 */
using UnityEngine;

public class Box : MonoBehaviour, IBox
{
}
