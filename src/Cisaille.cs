/*
 * Cuts the first uncut Haie found within zoneRadius when the tool-use input fires, spawning
 * cutParticles at it and running its cut coroutine on this component; the same sphere is drawn
 * green in the editor when selected.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Cisaille : MonoBehaviour
{
    public float zoneRadius = 3f;
    private PlayerControls _controls;
    public ParticleSystem cutParticles;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.ToolUse.performed += ctx => TryCutHaie();
    }

    private void OnEnable()
    {
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }

    private void TryCutHaie()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, zoneRadius);

        foreach (Collider col in colliders)
        {

            if (col.TryGetComponent(out Haie haie))
            {
                if (!haie.isCut) // Vérifie que la haie n'est pas déjà coupée
                {
                    Instantiate(cutParticles, col.transform.position, col.transform.rotation);
                    StartCoroutine(haie.CutHaie());
                    // Stopping after the first cut means one use cuts one hedge, even if several
                    // are in range.
                    break;
                }
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, zoneRadius);
    }
}
