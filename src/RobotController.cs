/*
 * Moves the placed robot with a NavMeshAgent: each left click sends it to the point a ray from the
 * main camera hits. Awake finds the Player-tagged object's Robot component so that BackToOwen can
 * report the robot's removal.
 */
using UnityEngine;
using UnityEngine.AI;

public class RobotController : MonoBehaviour, IRobot
{
    public Camera cam;
    public NavMeshAgent agent;
    public Robot robotScript;
    private GameObject Owen;
    public float ZoneRadius = 1.5f;
    public bool isMoving;

    private void Awake()
    {
        Owen = GameObject.FindWithTag("Player");
        robotScript = Owen.GetComponent<Robot>();
    }

    private void OnEnable()
    {
        agent = GetComponent<NavMeshAgent>();
        cam = Camera.main;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                isMoving = true;
                agent.destination = hit.point;
            }
        }

        // The pathPending check prevents isMoving from being cleared before a newly requested path
        // exists.
        if (agent.remainingDistance <= agent.stoppingDistance && !agent.pathPending)
        {
            isMoving = false;
        }
    }

    public void BackToOwen()
    {
        Destroy(gameObject);
        
        if (robotScript != null)
        {
            robotScript.OnRobotDestroyed();
        }
        else
        {
            Debug.LogWarning("Le script 'Robot' est introuvable. Impossible de réinstancier le visuel.");
        }
    }
}
