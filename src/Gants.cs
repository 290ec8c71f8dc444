using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Gloves: click a box on boxLayer to steer it instead of the player; Space gives control back.
/// </summary>
public class Gants : MonoBehaviour
{
    public PlayerController playerController; // Référence au script contrôlant le joueur
    private bool controllingBox = false;      // Vérifie si le joueur contrôle une boîte
    private GameObject controlledBox;         // La boîte actuellement contrôlée
    public LayerMask boxLayer;                // Layer des boîtes contrôlables

    void Update()
    {
        // Mixes Input System mouse and legacy Space key; both input backends must be active.
        if (Mouse.current.leftButton.wasPressedThisFrame && !controllingBox)
        {
            TryStartControllingBox();
        }

        if (Input.GetKeyDown(KeyCode.Space) && controllingBox)
        {
            StopControllingBox();
        }
    }

    void TryStartControllingBox()
    {
        // Tente de sélectionner une boîte
        if (controllingBox || controlledBox != null) return;

        // Raycast pour sélectionner la boîte pointée par la souris
        Ray ray = Camera.main.ScreenPointToRay(Mouse.current.position.ReadValue());
        if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, boxLayer))
        {
            StartControllingBox(hit.collider.gameObject);
        }
    }

    void StartControllingBox(GameObject box)
    {
        // Associe la boîte au joueur
        controlledBox = box;

        if (box.GetComponent<BoxGantsController>() == null)
        {
            // Added at runtime, so its Awake finds Camera.main and the box's Rigidbody; the box
            // needs one.
            box.AddComponent<BoxGantsController>();
        }
        // Met le joueur en mode contrôle indirect
        playerController.enabled = false;
        controllingBox = true;

    }

    void StopControllingBox()
    {
        // Termine le contrôle de la boîte
        if (controlledBox != null)
        {
            // Supprime le contrôle de la boîte en retirant le script BoxGantsController
            var boxController = controlledBox.GetComponent<BoxGantsController>();
            if (boxController != null)
            {
                // Destroy is deferred to the end of the frame, so the box can still move for the
                // rest of this frame.
                Destroy(boxController);
            }
            controlledBox = null;
        }

        // Réactive le contrôle du joueur
        playerController.enabled = true;
        controllingBox = false;
    }
}
