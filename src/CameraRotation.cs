/*
 * Keeps the camera at a fixed offset from a target, always looking at it, and lets the Camera
 * actions swing it 90 degrees around that target. ChangeTarget makes the target itself glide to a
 * new board. Start captures the offset. During a turn the coroutine rewrites the offset, and
 * Update stops placing the camera so the two never fight over its position.
 */
using UnityEngine;
using UnityEngine.InputSystem;

    public class CameraRotation : MonoBehaviour
    {
        private Vector3 offset;
        public float rotationSpeed = 90f;
        private bool isRotating = false;
        private bool isTargetMoving = false;
        [SerializeField] private float moveSpeed;
        private PlayerControls _controls;
        [SerializeField] Transform target;
        private Vector3 targetPosition;

        private void Awake()
        {
            _controls = new PlayerControls();
            _controls.Camera.RotateLeft.performed += ctx => RotateLeft();
            _controls.Camera.RotateRight.performed += ctx => RotateRight();
        }

        private void OnEnable()
        {
            _controls.Enable();
        }

        private void OnDisable()
        {
            _controls.Disable();
        }

        void Start()
        {
            offset = transform.position - target.position;
            targetPosition = target.position;
        }

        void Update()
        {
            if (isTargetMoving)
            {
                // Lerping by Time.deltaTime * moveSpeed covers a fraction of the remaining gap
                // each frame, so the target slows near the goal and never quite reaches it. The
                // 0.01 threshold snaps it into place and ends the move.
                target.position = Vector3.Lerp(target.position, targetPosition, Time.deltaTime * moveSpeed);
                if (Vector3.Distance(target.position, targetPosition) < 0.01f)
                {
                    target.position = targetPosition;
                    isTargetMoving = false;
                }
            }

            if (!isRotating)
            {
                transform.position = target.position + offset;
                transform.LookAt(target);
            }
        }

        private void RotateLeft()
        {
            // Presses made while a turn is running are ignored, so turns never stack.
            if (!isRotating)
            {
                StartCoroutine(RotateCameraAroundPlateau(90f));
            }
        }

        private void RotateRight()
        {
            if (!isRotating)
            {
                StartCoroutine(RotateCameraAroundPlateau(-90f));
            }
        }

        private System.Collections.IEnumerator RotateCameraAroundPlateau(float angle)
        {
            isRotating = true;
            Vector3 startPosition = transform.position;
            float duration = 1f;
            float elapsed = 0f;

            // Rotating the offset about the world Y axis gives the new camera position relative to
            // the target. Storing it immediately lets Update use it as soon as the turn ends.
            Vector3 finalPosition = Quaternion.Euler(0, angle, 0) * offset;
            offset = finalPosition;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                float t = elapsed / duration;

                // Recomputing target.position + finalPosition each frame follows a target that is
                // still gliding. Over the one-second duration the camera moves along a straight
                // chord rather than an arc.
                transform.position = Vector3.Lerp(startPosition, target.position + finalPosition, t);
                transform.LookAt(target);
                yield return null;
            }

            transform.position = target.position + finalPosition;
            transform.LookAt(target);
            isRotating = false;
        }

        public void ChangeTarget(Transform nextBoard)
        {
            targetPosition = nextBoard.position;
            isTargetMoving = true;
        }
    }
