/*
 * Lets the player grab, push and release an IBox object with the Use action, which toggles between
 * attaching through a forward raycast and detaching. While attached, Update slows the
 * PlayerController and moves the box and the player by the same camera-relative step each frame.
 * Once detached, the original speeds come back. Update also breaks the grip when the two drift too
 * far apart or the player falls below y = 0. Every frame it outlines the first IBox found in the
 * detection sphere.
 */
using UnityEngine;
using UnityEngine.InputSystem;

    public class BoxController : MonoBehaviour
    {
        [SerializeField] private float detectionDistance = 2f;
        [SerializeField] private float pushPullSpeed = 8f;

        [SerializeField] private Camera playerCamera;
        private float _initialTurnSpeed;
        private float _initialSpeed;
        [SerializeField] private float turnSpeedWhenAttached;
        [SerializeField] private float speedWhenAttached = 2f;
        private Transform _attachedBox;
        private bool _isAttached;
         private PlayerController _controller;

        private PlayerControls _controls;
        private Vector2 _moveInput;

        private Rigidbody _rb;

        private IBox _detectedBox;
        private Outline _outline;

        public GameObject caissePrefab;

        private void Awake()
        {
            _rb = GetComponent<Rigidbody>();
            _controller = GetComponent<PlayerController>();
            // The original speed and turn speed are cached so Update can restore them on every
            // frame the player is not attached. This requires a PlayerController on the same
            // object.
            _initialSpeed = _controller.speed;
            _initialTurnSpeed = _controller.visualTurnSpeed;
            _controls = new PlayerControls();

            _controls.Player.Move.performed += ctx => _moveInput = ctx.ReadValue<Vector2>();
            // Clearing the input on cancel stops the push as soon as the key or stick is released.
            // Otherwise the last direction would keep moving the box.
            _controls.Player.Move.canceled += ctx => _moveInput = Vector2.zero;
            _controls.Player.Use.performed += ctx => OnUsePerformed();
        }

        private void OnEnable()
        {
            _controls.Enable();
        }

        private void OnDisable()
        {
            _controls.Disable();
        }

        private void OnUsePerformed()
        {
            if (!_isAttached)
            {
                AttachToBox();
            }
            else
            {
                DetachFromBox();
            }
        }

        private void AttachToBox()
        {
            // Only the first thing hit within detectionDistance counts. If that object has no
            // IBox, or something stands in front of the box, nothing is attached.
            if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, detectionDistance))
            {
                if (hit.transform.GetComponent<IBox>() != null)
                {
                    _attachedBox = hit.transform;
                    _isAttached = true;
                }
            }
        }

        private void DetachFromBox()
        {
            _attachedBox = null;
            _isAttached = false;
        }

       private void Update()
{
    
    if (_isAttached && _attachedBox)
    {
        _controller.visualTurnSpeed = turnSpeedWhenAttached;
        _controller.speed = speedWhenAttached;
        _rb.constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        
        // Déplace la caisse et le joueur relativement à la caméra
        MoveBoxRelativeToCamera();
        MovePlayerRelativeToCamera();

        // Vérifie si le joueur s'éloigne trop, auquel cas on détache la caisse
        if (Vector3.Distance(transform.position, _attachedBox.position) > detectionDistance + 2f)
        {
            // With the default detectionDistance of 2, the grip breaks once the box and the player
            // are more than 4 units apart.
            DetachFromBox();
        }
    }
    else
    {
        _controller.visualTurnSpeed = _initialTurnSpeed;
        _controller.speed = _initialSpeed;
        _rb.constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }
  // DetachFromBox only clears the reference and the flag, so the speeds are restored by the else
  // branch on the next Update.
  if (gameObject.transform.position.y < 0)
        {
           DetachFromBox();
        }

  
    // The highlight scan runs whether or not a box is attached and keeps only the first collider
    // with an IBox. It turns off the previous box's Outline before enabling the new one, so this
    // component lights at most one box.
    Collider[] hitColliders = Physics.OverlapSphere(transform.position, detectionDistance);
    bool foundBox = false;

    foreach (var hitCollider in hitColliders)
    {
        var boxInterface = hitCollider.transform.GetComponent<IBox>();
        if (boxInterface != null)
        {
            if (boxInterface != _detectedBox)
            {
               
                if (_outline != null)
                {
                    _outline.enabled = false;
                }

                _detectedBox = boxInterface;
                _outline = hitCollider.GetComponent<Outline>();

                if (_outline != null)
                {
                    _outline.enabled = true;
                }
            }
            foundBox = true;
            break;
        }
    }

    // Clearing both references means a box that comes back into range is treated as new and gets
    // outlined again.
    if (!foundBox && _outline != null)
    {
        _outline.enabled = false;
        _outline = null;
        _detectedBox = null;
    }
}

// Méthode pour déplacer la caisse relativement à la caméra
private void MoveBoxRelativeToCamera()
{
    // Direction de déplacement selon la caméra
    Vector3 camForward = playerCamera.transform.forward;
    // Zeroing y and normalizing keeps motion on the ground plane at full speed, however far the
    // camera tilts.
    camForward.y = 0;
    camForward.Normalize();

    Vector3 camRight = playerCamera.transform.right;
    camRight.y = 0;
    camRight.Normalize();

    Vector3 moveDirection = (camForward * _moveInput.y) + (camRight * _moveInput.x);
    // For example, input (0, 1) with pushPullSpeed 8 and a 0.02 s frame moves the box 0.16 units
    // along the flattened camera forward.
    _attachedBox.position += moveDirection *( pushPullSpeed*Time.deltaTime);
}
private void MovePlayerRelativeToCamera()
    {
        Vector3 camForward = playerCamera.transform.forward;
        camForward.y = 0;
        camForward.Normalize();

        Vector3 camRight = playerCamera.transform.right;
        camRight.y = 0;
        camRight.Normalize();

        Vector3 moveDirection = (camForward * _moveInput.y) + (camRight * _moveInput.x);
        // The player receives exactly the box's step, so the gap between them stays constant while
        // pushing or pulling.
        transform.position += moveDirection *( pushPullSpeed*Time.deltaTime);
    }



        

    // Affichage des Gizmos pour visualiser la zone de détection dans l'éditeur
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.black;
        // The sphere matches the radius used by both the highlight scan and the attach raycast.
        Gizmos.DrawWireSphere(transform.position, detectionDistance);
    }
    }
