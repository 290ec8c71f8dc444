/*
 * Empty component whose only shown role is implementing IInterfaceLiamBook.
 */
using UnityEngine;

public class LiamBook : MonoBehaviour, IInterfaceLiamBook
{
}
