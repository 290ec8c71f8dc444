/*
 * Tells any entering collider's PlayerController to start falling; other colliders are ignored.
 */
using UnityEngine;

public class FallTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        PlayerController player = other.GetComponent<PlayerController>();
        if (player != null)
        {
            player.StartFalling();
        }
    }
}
