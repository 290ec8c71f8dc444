/*
 * Plays the door's open animation whenever a collider with IRobot enters the trigger, passing the
 * door's current local Y rotation to the animator as startRotation. On exit it only prints a
 * message.
 */
using UnityEngine;

public class RobotPressurePlate : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private Transform door;
    private float rotationY;
    
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.GetComponent<IRobot>() != null)
        {
            rotationY = door.localEulerAngles.y;
            animator.SetFloat("startRotation", rotationY);
            animator.SetTrigger("open");
            
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.GetComponent<IRobot>() != null)
        {
            print("Fais l'animation pour fermée la porte gros Bastien");
        }
    }
}
