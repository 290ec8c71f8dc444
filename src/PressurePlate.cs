using UnityEngine;

    /// <summary>
    /// Opens the door while a box rests on the plate and closes it when the box leaves.
    /// </summary>
    public class PressurePlate : MonoBehaviour, IBox
    {
        [SerializeField] private Animator animator;
        [SerializeField] private Transform door;
        private float rotationY;
        [SerializeField] private Light indicatorLight; // Lumière indicatrice
        [SerializeField] private Color inactiveColor = Color.red; // Couleur lorsqu'inactif
        [SerializeField] private Color activeColor = Color.green; // Couleur lorsqu'actif

        private void Start()
        {
            // Initialiser la couleur de la lumière
            if (indicatorLight != null)
            {
                indicatorLight.color = inactiveColor;
          
            }
        }

        private void OnTriggerEnter(Collider collision)
        {
            // Any IBox counts, including this plate's own type and the robot buttons.
            if (collision.GetComponent<IBox>() != null)
            {
                rotationY = door.localEulerAngles.y;
                // The starting yaw is sent before the trigger so the animation reads it on the
                // same update.
                animator.SetFloat("startRotation", rotationY);
                // Change la couleur de la lumière à la couleur active
                if (indicatorLight != null)
                {
                    indicatorLight.color = activeColor;
                }

                // Déclenche l'ouverture de la porte (animation ou transformation)
                animator.SetTrigger("open");
               
            }
        }

        private void OnTriggerExit(Collider collision)
        {
            if (collision.GetComponent<IBox>() != null)
            {
                if (indicatorLight != null)
                {
                    indicatorLight.color = inactiveColor;
                }

                // Revient à la position initiale de la porte
                animator.SetTrigger("close");
                
            }
        }
    }
