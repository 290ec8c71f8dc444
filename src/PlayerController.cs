using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Moves the hero relative to the camera through the Rigidbody and turns only the visual mesh, so
/// the physics body never rotates.
/// </summary>
public class PlayerController : MonoBehaviour, IPlayer
{
    public Camera playerCamera;
    public Rigidbody rb;
    public Transform visualMesh; // Référence au mesh visuel
    public Animator animator; // Référence à l'Animator
    public float speed = 5f; // Vitesse de déplacement
    public float visualTurnSpeed = 360f; // Vitesse de rotation du mesh (degrés par seconde)
    public GameObject pathBehindOwen;
    [SerializeField] private bool isFalling;
    private Vector3 inputDirection;
    private PlayerControls controls;

    private void Awake()
    {
        controls = new PlayerControls();
        // Both performed and canceled go to OnMove; canceled reads a zero vector, which is what
        // stops the hero when the stick or keys are released.
        controls.Player.Move.performed += ctx => OnMove(ctx);
        controls.Player.Move.canceled += ctx => OnMove(ctx);
    }

    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    private void Update()
    {
        CheckGrounded();
    }

    public void StartFalling()
    {
        if (!isFalling)
        {
            // The isFalling guard keeps the trigger from firing again while already falling.
            animator.SetTrigger("IsFalling");
            isFalling = true;
        }
    }

    private void CheckGrounded()
    {
        if (isFalling)
        {
            // Five rays (centre plus 0.3 units on each axis) so standing on an edge still counts
            // as landed; any one hit ends the fall.
            float rayLength = 0.7f;
            Vector3[] rayOrigins = new Vector3[]
            {
            transform.position,
            transform.position + Vector3.forward * 0.3f,
            transform.position + Vector3.back * 0.3f,
            transform.position + Vector3.left * 0.3f,
            transform.position + Vector3.right * 0.3f
            };

            foreach (Vector3 origin in rayOrigins)
            {
                // Rays have no layer mask, so the player's own collider can count as ground if an
                // origin starts inside it.
                if (Physics.Raycast(origin, Vector3.down, rayLength))
                {
                    isFalling = false;
                    animator.SetTrigger("StopFalling");
                    break;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Rotation runs before Move, but both read the same inputDirection, so the order only
        // affects the mesh, not the velocity.
        RotateVisualMesh();
        Move();
    }

    private void OnMove(InputAction.CallbackContext context)
    {
        Vector2 input = context.ReadValue<Vector2>();
        // Normalized so a diagonal is not faster than a straight input; a zero input stays zero.
        inputDirection = new Vector3(input.x, 0, input.y).normalized;
    }

    private void Move()
    {
        // Triggers are set every physics step while moving or idle; the Animator must tolerate
        // repeated triggers.
        if (inputDirection != Vector3.zero)
        {
            pathBehindOwen.SetActive(true);
            animator.SetTrigger("Speeding");

            // Calcule la direction relative à la caméra
            Vector3 forward = playerCamera.transform.forward;
            // Flattening then normalizing keeps a tilted camera from slowing the hero; if the
            // camera looked straight down, forward would flatten to zero.
            forward.y = 0; // Ignore l'inclinaison verticale de la caméra
            forward.Normalize();

            Vector3 right = playerCamera.transform.right;
            right.y = 0; // Ignore l'inclinaison verticale de la caméra
            right.Normalize();

            // Oriente le déplacement selon la direction de la caméra
            Vector3 moveDirection = (forward * inputDirection.z + right * inputDirection.x);

            // Applique la vitesse à la direction
            rb.velocity = moveDirection * speed + new Vector3(0, rb.velocity.y, 0);
        }
        else
        {
            pathBehindOwen.SetActive(false);
            // Arrête le mouvement horizontal si aucun input
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
            animator.SetTrigger("UnSpeeding");
        }
    }

    private void RotateVisualMesh()
    {
        if (inputDirection != Vector3.zero)
        {
            // Calcule la direction relative à la caméra
            Vector3 forward = playerCamera.transform.forward;
            forward.y = 0; // Ignore l'inclinaison verticale de la caméra
            forward.Normalize();

            Vector3 right = playerCamera.transform.right;
            right.y = 0; // Ignore l'inclinaison verticale de la caméra
            right.Normalize();

            // Oriente la rotation selon la direction de la caméra
            Vector3 moveDirection = (forward * inputDirection.z + right * inputDirection.x);

            // Calcule la rotation souhaitée
            Quaternion targetRotation = Quaternion.LookRotation(moveDirection, Vector3.up);

            // Applique la rotation progressivement au mesh visuel
            visualMesh.rotation = Quaternion.RotateTowards(visualMesh.rotation, targetRotation, visualTurnSpeed * Time.deltaTime);
        }
    }
}
