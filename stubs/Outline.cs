// Stand-in for the Outline asset (a renderer effect from an asset store): not its code. Nothing is
// drawn; the scripts only switch it on and off through enabled.
using UnityEngine;

public class Outline : MonoBehaviour
{
}
