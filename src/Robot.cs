/*
 * Manages the player's robot tool in two forms. While this component is enabled, a carried visual
 * copy follows robotOnOwen. The ToolUse input swaps that copy for a free-standing robot prefab
 * placed at robotOnground. A second press calls that prefab's RobotController.BackToOwen, which
 * destroys it and calls OnRobotDestroyed to bring the visual back. The spawned flags and the two
 * current-object references record which form exists. ToolManager enables and disables this
 * component, and that drives OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class Robot : MonoBehaviour
{
    public bool _robotVisualOn;
    public GameObject robotPrefab;
    public GameObject robotPrefabVisual;
    public bool _robotPrefabVisualIsSpawned;
    public bool _robotPrefabIsSpawned;
    public Transform robotOnground;
    public Transform robotOnOwen;
    private RobotController _robotController;
    private GameObject _currentRobotVisual;
    private GameObject _currentRobotPrefab;
    private PlayerControls _playerControls;
    private bool canCallOnToolBack = true;

    private void Awake()
    {
        _playerControls = new PlayerControls();
        
        _playerControls.Player.ToolUse.performed += ctx => OnToolUse(ctx);
    }

    private void OnEnable()
    {
        _playerControls.Enable();
        
        // Spawns the carried visual only when neither form exists, so re-enabling while the placed
        // robot is out leaves that robot alone.
        if (!_robotPrefabIsSpawned && !_robotPrefabVisualIsSpawned)
        {
            _robotPrefabVisualIsSpawned = true;

            _currentRobotVisual = Instantiate(robotPrefabVisual, robotOnOwen.position, robotOnOwen.rotation);
            
            _robotController = _currentRobotVisual.GetComponent<RobotController>();
            
            _robotVisualOn = true;
        }
        
        // Re-arms recall, which OnDisable blocks while this component is off.
        canCallOnToolBack = true;
    }

    /// <summary>
    /// Copies robotOnOwen's pose on every physics step instead of parenting the visual.
    /// </summary>
    void FixedUpdate()
    {
        if (_robotVisualOn && _currentRobotVisual != null)
        {
            _currentRobotVisual.transform.position = robotOnOwen.position;
            _currentRobotVisual.transform.rotation = robotOnOwen.rotation;
        }
    }

    private void OnToolUse(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        // Ignores input that arrives while this component is disabled.
        if (!this.enabled)
        {
            return;
        }
        
        if (_currentRobotVisual != null)
        {
            _robotController = _currentRobotVisual.GetComponent<RobotController>();
        }

        // Height gate: at y = 0 or y = 25 and beyond, the press neither deploys nor recalls the
        // robot.
        if (transform.position.y <= 0 || transform.position.y >= 25)
        {
            return;
        }
        
        // A press while the placed robot exists recalls it instead of deploying a second one.
        if (_robotPrefabIsSpawned)
        {
            OnToolBack();
        }
        else if (_robotVisualOn)
        {
            if (_currentRobotVisual != null)
            {
                Destroy(_currentRobotVisual);
                _currentRobotVisual = null;
            }

            if (!_robotPrefabIsSpawned)
            {
                _robotPrefabIsSpawned = true;

                _currentRobotPrefab = Instantiate(robotPrefab, robotOnground.position, robotOnground.rotation);
                
                RobotController robotController = _currentRobotPrefab.GetComponent<RobotController>();
                if (robotController != null)
                {
                    robotController.enabled = true;
                }
                else
                {
                    Debug.LogWarning("RobotController script not found on instantiated robotPrefab.");
                }

                // With the flag off, FixedUpdate stops moving anything until OnRobotDestroyed
                // spawns a new visual.
                _robotVisualOn = false;
            }
        }
    }

    /// <summary>
    /// Recall needs the component to have been re-enabled since its last disable and the placed
    /// robot to still exist. Otherwise it only logs a warning.
    /// </summary>
    private void OnToolBack()
    {
        if (canCallOnToolBack && _currentRobotPrefab != null)
        {
            _currentRobotPrefab.GetComponent<RobotController>().BackToOwen();
        }
        else
        {
            Debug.LogWarning("OnToolBack called but _currentRobotPrefab is null or OnToolBack is disabled.");
        }
    }

    private void OnDisable()
    {
        // Removes the carried visual only when no placed robot exists, so a deployed robot stays
        // in the scene after the tool is switched away.
        if (_currentRobotPrefab == null && _currentRobotVisual != null)
        {
            Destroy(_currentRobotVisual);
            _currentRobotVisual = null;
            _robotPrefabVisualIsSpawned = false;
        }
        
        canCallOnToolBack = false;
        _playerControls.Disable();
    }

    /// <summary>
    /// Called from RobotController.BackToOwen. It clears both flags, so the check below always
    /// passes and a new visual is spawned. _robotController is not updated here; OnToolUse reads it
    /// again on the next press.
    /// </summary>
    public void OnRobotDestroyed()
    {
        _robotPrefabIsSpawned = false;
        _robotPrefabVisualIsSpawned = false;

        if (!_robotPrefabVisualIsSpawned)
        {
            _robotPrefabVisualIsSpawned = true;
            _currentRobotVisual = Instantiate(robotPrefabVisual, robotOnOwen.position, robotOnOwen.rotation);
            _robotVisualOn = true;
        }
    }
}
