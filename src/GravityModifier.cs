using UnityEngine;

/// <summary>
/// Adds extra gravity on top of Physics.gravity so the body falls faster.
/// </summary>
public class GravityModifier : MonoBehaviour
{
    public float gravityMultiplier = 2f; // Multiplicateur de gravité personnalisée
    private Rigidbody _rb;

    void Start()
    {
        _rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        ApplyCustomGravity();
    }

    private void ApplyCustomGravity()
    {
        // Ajouter une force de gravité personnalisée
        _rb.AddForce(Physics.gravity * (gravityMultiplier - 1), ForceMode.Acceleration);
    }
}
