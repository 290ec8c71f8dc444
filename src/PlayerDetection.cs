/*
 * When the assigned player enters this trigger, the camera is told to glide its target to this
 * board.
 */
using UnityEngine;

    public class PlayerDetection : MonoBehaviour
    {
        public CameraRotation camera;
        public Transform player;
        [SerializeField] Transform board;

        private void OnTriggerEnter(Collider other)
        {
            if (other.transform == player)
            {
                camera.ChangeTarget(board);
            }
        }
    }
