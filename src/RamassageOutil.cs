/*
 * Highlights receptacle objects while they are inside this object's trigger, and collects nearby
 * ones when the Use input fires. Awake binds Use to Ramasser and takes the ToolManager from the
 * object named OwenOfficial, and OnEnable and OnDisable switch the input on and off. Ramasser
 * scans a sphere of detectionRadius, destroys each matching receptacle behind a particle effect,
 * and tells the ToolManager which tool to unlock.
 */
using UnityEngine;

public class RamassageOutil : MonoBehaviour
{
    private PlayerControls _controls;
    public ToolManager toolManager;
    public float detectionRadius = 2f;
    private int _robotPieces;
    /// <summary>
    /// The robot unlocks only when the piece count equals this value exactly.
    /// </summary>
    public int robotPiecesForUnlock;
    /// <summary>
    /// Holds only the most recently touched outline, because each trigger callback overwrites it.
    /// </summary>
    private Outline _outline;
    public ParticleSystem disparitionParticles;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.Use.performed += ctx => Ramasser();
        toolManager = GameObject.Find("OwenOfficial").GetComponent<ToolManager>();
    }

    private void OnEnable()
    {
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<IReceptacleCisaille>() != null)
        {
            // Any object carrying one of these interfaces also needs an Outline component, or the
            // next line throws.
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }

        if (other.gameObject.GetComponent<IReceptacleArrosoir>() != null)
        {
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }

        if (other.gameObject.GetComponent<IReceptacleGants>() != null)
        {
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }

        if (other.gameObject.GetComponent<IReceptacleRobot>() != null)
        {
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }

        if (other.gameObject.GetComponent<IInterfaceLiamBook>() != null)
        {
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }
    }

    /// <summary>
    /// Clears the highlight for the same five interfaces that OnTriggerEnter highlights.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<IReceptacleCisaille>() != null ||
            other.gameObject.GetComponent<IReceptacleArrosoir>() != null ||
            other.gameObject.GetComponent<IReceptacleGants>() != null ||
            other.gameObject.GetComponent<IReceptacleRobot>() != null ||
            other.gameObject.GetComponent<IInterfaceLiamBook>() != null)
        {
            _outline = other.gameObject.GetComponent<Outline>();
            _outline.enabled = false;
        }
    }

    private void Ramasser()
    {
        // Pickup depends on this overlap sphere, not on the trigger contacts, so the reach is set
        // by detectionRadius and not by the trigger collider's shape.
        Collider[] colliders = Physics.OverlapSphere(transform.position, detectionRadius);

        foreach (var c in colliders)
        {
            // Because this is an else-if chain, a collider with several receptacle interfaces
            // counts only as its first match. IInterfaceLiamBook objects are highlighted but never
            // collected.
            if (c.gameObject.GetComponent<IReceptacleCisaille>() != null)
            {
                Instantiate(disparitionParticles, c.transform.position, c.transform.rotation);

                // Unity delays Destroy until the end of the frame, so the rest of the loop still
                // runs normally.
                Destroy(c.gameObject);

                toolManager.UnlockCisaille();
            }
            else if (c.transform.GetComponent<IReceptacleArrosoir>() != null)
            {
                Instantiate(disparitionParticles, c.transform.position, c.transform.rotation);

                Destroy(c.gameObject);

                toolManager.UnlockArrosoir();
            }
            else if (c.transform.GetComponent<IReceptacleGants>() != null)
            {
                Instantiate(disparitionParticles, c.transform.position, c.transform.rotation);

                Destroy(c.gameObject);

                toolManager.UnlockGants();
            }
            else if (c.transform.GetComponent<IReceptacleRobot>() != null)
            {
                Instantiate(disparitionParticles, c.transform.position, c.transform.rotation);

                Destroy(c.gameObject);

                _robotPieces += 1;

                // With robotPiecesForUnlock = 3, the third piece calls UnlockRobot. A fourth
                // raises the count to 4, so UnlockRobot is not called again.
                if (_robotPieces == robotPiecesForUnlock)
                {
                    toolManager.UnlockRobot();
                }
            }
        }
    }

    /// <summary>
    /// In the editor, draws the sphere that Ramasser searches while this object is selected.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, detectionRadius); // Visualise ton rayon à l'écran
    }
}
