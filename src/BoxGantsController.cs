using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Steers a box like the player: camera-relative, horizontal only, keeping vertical velocity.
/// </summary>
public class BoxGantsController : MonoBehaviour
{
    public Camera playerCamera;
    public Rigidbody rb;
    public float speed = 10f;
    private Vector3 inputDirection;
    private PlayerControls controls;

    private void Awake()
    {
        // Camera.main needs a camera tagged MainCamera, or playerCamera is null and Move throws.
        playerCamera = Camera.main;
        rb = GetComponent<Rigidbody>();

        controls = new PlayerControls();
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

    private void FixedUpdate()
    {
        Move();
    }

    private void OnMove(InputAction.CallbackContext context)
    {
        Vector2 input = context.ReadValue<Vector2>();
        // Normalized so diagonals are not faster; if the stick is already held when this is added,
        // no event comes until the input changes.
        inputDirection = new Vector3(input.x, 0, input.y).normalized;
    }

    private void Move()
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

            // Oriente le déplacement selon la direction de la caméra
            Vector3 moveDirection = (forward * inputDirection.z + right * inputDirection.x);

            // Applique la vitesse à la direction
            rb.velocity = moveDirection * speed + new Vector3(0, rb.velocity.y, 0);
        }
        else
        {
            // Arrête le mouvement horizontal si aucun input
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }
    }
}
