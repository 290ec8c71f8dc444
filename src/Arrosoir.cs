/*
 * Starts growth on every Plant within a sphere around this object whenever the tool-use input
 * fires; the input map follows this component's enabled state.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Arrosoir : MonoBehaviour
{
    [SerializeField] private float detectionRadius = 3f;
    [SerializeField] private float growingSpeed = 2f;
    private PlayerControls _controls;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.ToolUse.performed += ctx => TryGrowPlant();
    }

    private void OnEnable()
    {
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }

    private void TryGrowPlant()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, detectionRadius);

        foreach (Collider col in colliders)
        {
            // A Plant already growing is skipped, so several colliders of one plant in range never
            // restart its growth.
            if (col.TryGetComponent(out Plant plant))
            {
                if(!plant.IsGrowing)
                plant.StartGrowing(growingSpeed);
            }
        }
    }
}
