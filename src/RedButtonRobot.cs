/*
 * Each Use press searches a sphere of radius 3 around this object and logs a message for every
 * collider there whose object has an IRobot component. Implementing IBox lets box-detection code
 * treat it as a box.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class RedButtonRobot : MonoBehaviour,IBox
{
    [SerializeField] private Animator animator;
    [SerializeField] private Transform lifterPlant;

    private float _detectionRadius = 3f;

    private float rotationY;
    private PlayerControls _controls;
 

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.Use.performed += ctx => ButtonPressed();
    }

    private void OnEnable()
    {
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }

    private void ButtonPressed()
    {
      
        Collider[] colliders = Physics.OverlapSphere(transform.position, _detectionRadius);
        foreach (Collider c in colliders)
        {
            if (c.transform.GetComponent<IRobot>() != null)
            {
                print("le robot à pressé le bouton rouge");
            }
        }
    }
}
