/*
 * Rotates this object's parent by angle degrees, 22.5 by default, about its local Y axis when F is
 * pressed. Any collider entering the trigger enables this and any collider leaving disables it.
 * RayBounce recognises the object through its IReflector marker.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

    public class Reflector : MonoBehaviour, IReflector
    {
        [SerializeField]private float angle = 22.5f;
        private bool PlayerInRange;
        [SerializeField] public TMP_Text messageText;

        private void OnTriggerEnter(Collider collision)
        {
            PlayerInRange = true;
        }

        private void OnTriggerExit(Collider collision)
        {
            PlayerInRange = false;
        }

        private void Update()
        {
            if (PlayerInRange && Input.GetKeyDown(KeyCode.F))
            {
                transform.parent.Rotate(0f, angle, 0f);
            }
        }

        private void Rotate()
        {
        }
    }
