/*
 * Moves the Rigidbody back to respawnPoint and clears its velocity when the object drops below
 * fallThreshold or the Y key is pressed, checked every frame.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
    public float fallThreshold = -50f;
    public Transform respawnPoint;
    private Rigidbody _rb;

    private void Start()
    {
        _rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        CheckFall();
        CheckForceRespawn();
    }

    private void CheckFall()
    {
        if (transform.position.y < fallThreshold)
        {
            RespawnOnGround();
        }
    }

    private void CheckForceRespawn()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            RespawnOnGround();
        }
    }

    private void RespawnOnGround()
    {
        _rb.position = respawnPoint.position;
        // Zeroing velocity stops the fall speed carrying over after the teleport.
        _rb.velocity = Vector3.zero;
    }
}
