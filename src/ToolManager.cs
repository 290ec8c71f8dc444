/*
 * Tracks which of four tools the player has unlocked, shows them as UI Toolkit buttons, and
 * enables the matching tool component on OwenOfficial when that tool's input fires. Button opacity
 * encodes state: 0 is locked, 0.5 is unlocked but inactive, and 1 is selected. SelectTool always
 * deactivates everything first, so after each call at most one of the four tool components is
 * enabled. The Unlock methods, called by RamassageOutil on pickup, only set the flag and dim the
 * button; the tool stays off until its key is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class ToolManager : MonoBehaviour
{
    /// <summary>
    /// Found by name in this object's UIDocument. Their opacity is the only tool feedback this
    /// class gives.
    /// </summary>
    private UnityEngine.UIElements.VisualElement _boutonGants;
    private UnityEngine.UIElements.VisualElement _boutonCisaille;
    private UnityEngine.UIElements.VisualElement _boutonRobot;
    private UnityEngine.UIElements.VisualElement _boutonArrosoir;
    private Cisaille _cisailleScript;
    private Arrosoir _arrosoirScript;
    private Gants _gantsScript;
    private Robot _robotScript;
    /// <summary>
    /// The flags start false, only the Unlock methods set them, and nothing here clears them.
    /// </summary>
    private bool _hasCisaille;
    private bool _hasArrosoir;
    private bool _hasGants;
    private bool _hasRobot;
    private PlayerControls _controls;
    /// <summary>
    /// Indexed in the order cisaille, arrosoir, gants, robot. It needs at least four entries, or
    /// selecting the robot throws.
    /// </summary>
    public ParticleSystem[] toolParticles;
    /// <summary>
    /// Spawned pop-up particles are parented here, so they follow this transform.
    /// </summary>
    public Transform popUpTransform;

    private void Update()
    {
    }

    private void Awake()
    {
        _controls = new PlayerControls();
        // Each binding passes a fixed name that must match a case label in SelectTool exactly.
        _controls.Player.Cisaille.performed += ctx => SelectTool("cisaille");
        _controls.Player.Arrosoir.performed += ctx => SelectTool("arrosoir");
        _controls.Player.Gants.performed += ctx => SelectTool("gants");
        _controls.Player.Robot.performed += ctx => SelectTool("robot");
    }

    private void OnEnable()
    {
        // Needs elements named gants, cisaille, robot and arrosoir. A missing name makes Q return
        // null, and the opacity lines below then throw.
        VisualElement root = GetComponent<UIDocument>().rootVisualElement;

        _boutonGants = root.Q("gants");
        _boutonCisaille = root.Q("cisaille");
        _boutonRobot = root.Q("robot");
        _boutonArrosoir = root.Q("arrosoir");

        // Looked up by name on every enable. DeactivateAllTools needs all four tool components on
        // this object.
        var TomBoot = GameObject.Find("OwenOfficial");
        _cisailleScript = TomBoot.GetComponent<Cisaille>();
        _arrosoirScript = TomBoot.GetComponent<Arrosoir>();
        _gantsScript = TomBoot.GetComponent<Gants>();
        _robotScript = TomBoot.GetComponent<Robot>();

        // Starting from 0 means only the tools already unlocked become visible again after the
        // call below.
        _boutonGants.style.opacity = 0;
        _boutonCisaille.style.opacity = 0;
        _boutonArrosoir.style.opacity = 0;
        _boutonRobot.style.opacity = 0;

        // Disables the tool scripts and shows the tools already owned dimmed over the hidden buttons.
        DeactivateAllTools();

        // Enable the action map
        _controls.Enable();
    }

    private void OnDisable()
    {
        // Disable the action map when not in use
        _controls.Disable();
    }

    private void SelectTool(string toolName)
    {
        // Runs even when the chosen tool is locked. Pressing the robot key before unlocking it
        // therefore switches off the current tool and leaves none active.
        DeactivateAllTools();
        {
            switch (toolName)
            {
                case "cisaille":
                {
                    if (_hasCisaille == true)
                    {
                        // Choosing the same tool again repeats the whole path, including spawning
                        // another particle instance.
                        ParticleSystem toolParticulesInstance = Instantiate(toolParticles[0], popUpTransform.transform.position, Quaternion.identity);
                        toolParticulesInstance.transform.SetParent(popUpTransform);
                        _boutonCisaille.style.opacity = 1;
                        _cisailleScript.enabled = true;
                    }

                    break;
                }
                case "arrosoir":
                {
                    if (_hasArrosoir == true)
                    {
                        ParticleSystem toolParticulesInstance = Instantiate(toolParticles[1], popUpTransform.transform.position, Quaternion.identity);
                        toolParticulesInstance.transform.SetParent(popUpTransform);
                        _boutonArrosoir.style.opacity = 1;
                        _arrosoirScript.enabled = true;
                    }

                    break;
                }
                case "gants":
                {
                    if (_hasGants == true)
                    {
                        ParticleSystem toolParticulesInstance = Instantiate(toolParticles[2], popUpTransform.transform.position, Quaternion.identity);
                        toolParticulesInstance.transform.SetParent(popUpTransform);
                        _boutonGants.style.opacity = 1;
                        _gantsScript.enabled = true;
                    }

                    break;
                }
                case "robot":
                {
                    if (_hasRobot == true)
                    {
                        ParticleSystem toolParticulesInstance = Instantiate(toolParticles[3], popUpTransform.transform.position, Quaternion.identity);
                        toolParticulesInstance.transform.SetParent(popUpTransform);
                        _boutonRobot.style.opacity = 1;
                        // Enabling Robot runs its OnEnable, which spawns the carried visual if no
                        // robot form exists.
                        _robotScript.enabled = true;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Called by OnEnable and by every SelectTool. Locked buttons are never touched here, so they
    /// stay at opacity 0.
    /// </summary>
    private void DeactivateAllTools()
    {
        // Deactivate all tools
        _cisailleScript.enabled = false;
        _arrosoirScript.enabled = false;
        _gantsScript.enabled = false;
        // Disabling Robot runs its OnDisable, which removes the carried visual unless the robot is
        // deployed.
        _robotScript.enabled = false;

        // Change UI transparency for all unlocked buttons
        if (_hasCisaille == true)
        {
            _boutonCisaille.style.opacity = 0.5f;
        }
        if (_hasArrosoir == true)
        {
            _boutonArrosoir.style.opacity = 0.5f;
        }
        if (_hasGants == true)
        {
            _boutonGants.style.opacity = 0.5f;
        }
        if (_hasRobot == true)
        {
            _boutonRobot.style.opacity = 0.5f;
        }

    }

    /// <summary>
    /// Dims the button instead of fully showing it and does not enable the tool; the player must
    /// still press that tool's input.
    /// </summary>
    public void UnlockCisaille()
    {
        _boutonCisaille.style.opacity = 0.5f;
        _hasCisaille = true;
    }

    public void UnlockArrosoir()
    {
        _boutonArrosoir.style.opacity = 0.5f;
        _hasArrosoir = true;
    }

    public void UnlockGants()
    {
        _boutonGants.style.opacity = 0.5f;
        _hasGants = true;
    }

    /// <summary>
    /// RamassageOutil calls this only when its robot piece count reaches robotPiecesForUnlock.
    /// </summary>
    public void UnlockRobot()
    {
        _boutonRobot.style.opacity = 0.5f;
        _hasRobot = true;
    }
}
