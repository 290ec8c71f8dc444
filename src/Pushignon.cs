/*
 * A push button that opens a door for a fixed time. While an IPlayer is inside the trigger the
 * Outline shows, and a Use press opens the door and switches the light to activeColor. It also
 * starts a coroutine that, after openDuration seconds, closes the door, resets the light and
 * clears _IsActivate. That flag blocks further presses until the close has run, so each activation
 * runs its full timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

    public class Pushignon : MonoBehaviour
    {
        [SerializeField] private Animator doorAnimator;
        [SerializeField] private Transform door;
        [SerializeField] private Light indicatorLight;
        [SerializeField] private Color inactiveColor = Color.red;
        [SerializeField] private Color activeColor = Color.green;
        [SerializeField] private float openDuration = 5f;


        private float initialRotationY;
        private PlayerControls playerControls;
        private bool isInTriggerArea;
        private Coroutine closeDoorCoroutine;
        private Outline _outline;
        private bool _IsActivate;



        private void Awake()
        {
            _outline = GetComponent<Outline>();
            playerControls = new PlayerControls();
        }

        private void OnEnable()
        {
            playerControls.Enable();
            playerControls.Player.Use.performed += OnUsePerformed;
        }

        private void OnDisable()
        {
            playerControls.Player.Use.performed -= OnUsePerformed;
            playerControls.Disable();
        }

        private void Start()
        {
            if (indicatorLight != null)
            {
                indicatorLight.color = inactiveColor;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<IPlayer>() != null)
            {
                _outline.enabled = true;
                isInTriggerArea = true;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<IPlayer>() != null)
            {
                _outline.enabled = false;
                isInTriggerArea = false;
            }
        }

        private void OnUsePerformed(InputAction.CallbackContext context)
        {
            if (isInTriggerArea)
            {
                if (!_IsActivate) 
                {
                    _IsActivate = true;
                    StopCoroutine(CloseDoorAfterDelay());
                    OpenDoor();
                        
                   

                }
               
            }
        }

        private void OpenDoor()
        {
            if (closeDoorCoroutine != null)
            {
                // A pending close is stopped before a new one is scheduled, so only one timer can
                // trigger the close.
                StopCoroutine(closeDoorCoroutine);
            }

            if (indicatorLight != null)
            {
                indicatorLight.color = activeColor;
            }

            // The door's current local Y angle is passed to the animator as startRotation before
            // the open trigger fires.
            initialRotationY = door.localEulerAngles.y;
            doorAnimator.SetFloat("startRotation", initialRotationY);
            doorAnimator.SetTrigger("open");

            closeDoorCoroutine = StartCoroutine(CloseDoorAfterDelay());
        }

        private IEnumerator CloseDoorAfterDelay()
        {
            // With the default openDuration of 5, the door closes five seconds after the press.
            // _IsActivate is reset only after the close trigger, so any press during those seconds
            // does nothing.
            yield return new WaitForSeconds(openDuration);

            if (indicatorLight != null)
            {
                indicatorLight.color = inactiveColor;
            }

            doorAnimator.SetTrigger("close");
            _IsActivate = false;
        }
    }
