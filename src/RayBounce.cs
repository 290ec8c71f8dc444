/*
 * Casts a visible beam along this object's forward axis that reflects off IReflector surfaces,
 * drawn with a LineRenderer added at Start. Each Update rebuilds the path until the beam reaches
 * an IReflectorEnd. After that, isEnd stays set, since nothing in this class clears it: the line
 * is shrunk to zero width and the animator's open trigger is set every frame.
 */
using System.Collections.Generic;
using UnityEngine;

    public class RayBounce : MonoBehaviour, IReflectorEnd
    {
        private Ray ray;

        public float maxDistance = 20f;
        public int maxBounces = 5;
        public LayerMask layersToHit;
        private LineRenderer lineRenderer;
        public bool isEnd = false;
        [SerializeField] private Animator animator;

        private void Start()
        {
            CastLight();
        }

        private void Update()
        {
            if (!isEnd)
            {
                ray = new Ray(transform.position, transform.forward);
                Debug.DrawRay(transform.position, transform.forward * maxDistance, Color.green);
                DrawRayWithBounces();
            }

            if (isEnd)
            {
                lineRenderer.startWidth = 0f;
                lineRenderer.endWidth = 0f;
                animator.SetTrigger("open");
            }
        }

        private void DrawRayWithBounces()
        {
            Vector3 currentPosition = transform.position;
            Vector3 currentDirection = transform.forward;

            List<Vector3> points = new List<Vector3>();
            points.Add(currentPosition);
            // Each pass adds one point and makes at most one raycast. With the default maxBounces
            // of 5, the line has at most six points including the start.
            for (int i = 0; i < maxBounces; i++)
            {
                if (Physics.Raycast(currentPosition, currentDirection, out RaycastHit hit, maxDistance, layersToHit))
                {
                    points.Add(hit.point);

                    if (hit.collider.GetComponent<IReflector>() != null)
                    {
                        // The next cast starts at the hit point, in the direction mirrored about
                        // the surface normal.
                        currentDirection = Vector3.Reflect(currentDirection, hit.normal);
                        currentPosition = hit.point;
                    }
                    else if (hit.collider.GetComponent<IReflectorEnd>() != null)
                    {
                        isEnd = true;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // A miss ends the line at maxDistance along the current direction.
                    points.Add(currentPosition + currentDirection * maxDistance);
                    break;
                }
            }

            lineRenderer.positionCount = points.Count;
            lineRenderer.SetPositions(points.ToArray());
        }

        private void CastLight()
        {
            lineRenderer = gameObject.AddComponent<LineRenderer>();
            lineRenderer.startWidth = 0.5f;
            lineRenderer.endWidth = 0.5f;
            // Shader.Find looks the shader up by name at run time, and the material colour makes
            // the beam yellow.
            lineRenderer.material = new Material(Shader.Find("Unlit/Color"));
            lineRenderer.material.color = UnityEngine.Color.yellow;
        }
    }
