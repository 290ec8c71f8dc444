using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// State machine for a NavMeshAgent: wander, pause at each point, and flee when the player comes
/// within detectionRadius.
/// </summary>
public class RabbitsMoves : MonoBehaviour
{
    public float detectionRadius = 10f;  // Radius to detect the player
    public float fleeSpeed = 6f;         // Speed when fleeing the player
    public float normalSpeed = 3.5f;     // Normal wandering speed
    public float wanderRadius = 15f;     // Maximum distance for wandering
    public float pauseDuration = 2f;     // Time to pause at wandering points
    public float fleeDuration = 3f;      // Time to keep fleeing after losing sight

    private Transform player;
    private NavMeshAgent agent;

    private enum AgentState { Wander, Pause, Flee }
    private AgentState currentState;

    private float stateTimer;  // Timer for the current state

    void Start()
    {
        // Find the player object
        player = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponent<NavMeshAgent>();

        // Set initial state and speed
        agent.speed = normalSpeed;
        ChangeState(AgentState.Wander);
    }

    void Update()
    {
        // Handle the behavior based on the current state
        switch (currentState)
        {
            case AgentState.Wander:
                UpdateWanderState();
                break;
            case AgentState.Pause:
                UpdatePauseState();
                break;
            case AgentState.Flee:
                UpdateFleeState();
                break;
        }
    }

    /// <summary>
    /// Reads currentState before overwriting it, so the speed reset applies when leaving Flee;
    /// entering Flee from Flee resets and then raises it again.
    /// </summary>
    void ChangeState(AgentState newState)
    {
        // Special conditions when entering a state
        if (currentState == AgentState.Flee)
        {
            agent.speed = normalSpeed;  // Reset speed when exiting Flee state
        }

        switch (newState)
        {
            case AgentState.Wander:
                SetNewWanderDestination();
                break;

            case AgentState.Pause:
                stateTimer = pauseDuration;  // Start the pause timer
                break;

            case AgentState.Flee:
                agent.speed = fleeSpeed;
                SetFleeDestination();        // Go in the opposite direction of the player
                stateTimer = fleeDuration;   // Set the flee timer
                break;
        }

        currentState = newState;
    }

    void UpdateWanderState()
    {
        // Check if the player is within detection range
        if (Vector3.Distance(transform.position, player.position) <= detectionRadius)
        {
            ChangeState(AgentState.Flee);
            return;
        }

        // Check if the agent reached the wander destination
        if (!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance)
        {
            ChangeState(AgentState.Pause);
        }
    }

    void UpdatePauseState()
    {
        // Check if the player is within detection range
        if (Vector3.Distance(transform.position, player.position) <= detectionRadius)
        {
            ChangeState(AgentState.Flee);
            return;
        }

        // Decrease the pause timer
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            ChangeState(AgentState.Wander);
        }
    }

    void UpdateFleeState()
    {
        // Decrease the flee timer
        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            ChangeState(AgentState.Wander);  // Return to wandering after fleeDuration
        }
    }

    void SetNewWanderDestination()
    {
        // Find a random wander destination within the wander radius
        Vector3 randomDirection = Random.insideUnitSphere * wanderRadius + transform.position;
        NavMeshHit hit;
        if (NavMesh.SamplePosition(randomDirection, out hit, wanderRadius, NavMesh.AllAreas))
        {
            agent.SetDestination(hit.position);
        }
    }

    void SetFleeDestination()
    {
        // Set a destination in the opposite direction from the player with a more dynamic strategy
        Vector3 fleeDirection = (transform.position - player.position).normalized;
        NavMeshHit hit;

        // Look for a point further away on the NavMesh to ensure fleeing
        if (NavMesh.SamplePosition(transform.position + fleeDirection * wanderRadius, out hit, wanderRadius, NavMesh.AllAreas))
        {
            agent.SetDestination(hit.position);
        }
    }

    void OnDrawGizmosSelected()
    {
        // Visualize the detection radius and wander radius in the editor
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, wanderRadius);
    }
}
