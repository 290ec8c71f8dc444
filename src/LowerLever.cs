/*
 * A lever that opens or closes a door when the player stands in its trigger and presses Use. The
 * indicator light colour doubles as the lever state: inactiveColor means closed and activeColor
 * means open. An IPlayer entering or leaving the trigger shows or hides the Outline and sets the
 * flag that gates the input handler.
 */
using UnityEngine;
using UnityEngine.InputSystem;

    public class LowerLever : MonoBehaviour
    {
        [SerializeField] private Animator dooranimator;
        [SerializeField] private Transform door;
        [SerializeField] private Light indicatorLight; // Lumière indicatrice
        [SerializeField] private Color inactiveColor = Color.red; // Couleur lorsqu'inactif
        [SerializeField] private Color activeColor = Color.green; // Couleur lorsqu'actif
        private Outline _outline;
        private float _rotationY;
        private PlayerControls _playerControls;
        private bool _isInTriggerArea = false;

        private void Awake()
        {
            _outline = GetComponent<Outline>();
            _playerControls = new PlayerControls();
            // Initialiser la couleur de la lumière
            if (indicatorLight != null)
            {
                indicatorLight.color = inactiveColor;
          
            }
        }

        private void OnEnable()
        {
            _playerControls.Enable();
            // Adding the handler in OnEnable and removing the same method in OnDisable keeps
            // exactly one subscription while the lever is enabled.
            _playerControls.Player.Use.performed += OnUsePerformed;
        }

        private void OnDisable()
        {
            _playerControls.Player.Use.performed -= OnUsePerformed;
            _playerControls.Disable();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<IPlayer>() != null)
            {
                _outline.enabled = true;
                _isInTriggerArea = true;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<IPlayer>() != null)
            {
                _outline.enabled = false;
                _isInTriggerArea = false;
            }
        }

        private void OnUsePerformed(InputAction.CallbackContext context)
        {
            // The state is read back from the light, so the light must be assigned. A colour that
            // matches neither configured colour makes the press do nothing.
            if (indicatorLight.color == inactiveColor && _isInTriggerArea)
            {
                // Change la couleur de la lumière à la couleur active
               
                _rotationY = door.localEulerAngles.y;
                // The door's current local Y angle is handed to the animator as startRotation
                // before the open trigger fires.
                dooranimator.SetFloat("startRotation", _rotationY);
                    dooranimator.SetTrigger("open");
                
               indicatorLight.color = activeColor; 
            }
            else if (indicatorLight.color == activeColor && _isInTriggerArea)
            {
                indicatorLight.color = inactiveColor;
                dooranimator.SetTrigger("close"); // Ferme la porte
            }
        }
    }
