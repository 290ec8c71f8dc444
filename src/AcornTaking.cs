using System.Runtime.CompilerServices;
using UnityEngine;

public class AcornTaking : MonoBehaviour
{
    private PlayerControls _controls;
    /// <summary>
    /// Also sizes the red gizmo sphere drawn while the object is selected.
    /// </summary>
    public float detectionRadius = 2f; // Rayon de détection pour les acorns
    public int acornCount;

    void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.Use.performed += ctx => Taking();
}

    void OnEnable()
    {
        _controls.Enable();
    }

    void OnDisable()
    {
        _controls.Disable();
    }
    
    /// <summary>
    /// One Use press collects every acorn inside detectionRadius; each destroyed acorn adds one to
    /// acornCount.
    /// </summary>
    void Taking()
    {
        // Utilisez Physics.OverlapSphere pour détecter les objets autour du joueur
        Collider[] colliders = Physics.OverlapSphere(transform.position, detectionRadius);
        
        foreach (var collider in colliders)
        {
            // Vérifiez si l'objet détecté possède le composant Acorn
            IAcorn acorn = collider.transform.GetComponent<IAcorn>();
            if (acorn != null)
            {
                Destroy(collider.transform.gameObject);
                acornCount++;
            }
        }
    }
    private void OnDrawGizmosSelected()
    {
        // Couleur pour le Gizmo
        Gizmos.color = Color.red;
        
        // Dessiner une sphère au niveau du collider pour voir sa zone de détection
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }
}
