// Stand-in for Unity's packages and modules that the scripts name: AI Navigation, scene loading,
// TextMeshPro, uGUI and UnityEvent. Not their code; the navigation mesh is the rectangles the scene bakes.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 _destination;
        private bool _hasPath;
        public float speed = 3.5f;
        public float stoppingDistance;

        public Vector3 destination
        {
            get => _destination;
            set => SetDestination(value);
        }

        public float remainingDistance => _hasPath ? Vector3.Distance(transform.position, _destination) : 0;

        /// <summary>
        /// Always false in this stub; Unity's reports true while a requested path is still being
        /// computed.
        /// </summary>
        public bool pathPending => false;

        /// <summary>
        /// Drops the target's height to zero and always returns true, unlike Unity, which plans a
        /// path on the navigation mesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            _destination = new Vector3(target.x, 0, target.z);
            _hasPath = true;
            return true;
        }

        /// <summary>Straight toward the destination, at speed.</summary>
        internal void Step(float deltaTime)
        {
            if (_hasPath)
            {
                Vector3 toGo = _destination - transform.position;
                float step = speed * deltaTime;
                transform.position = toGo.magnitude <= step ? _destination : transform.position + toGo.normalized * step;
            }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// The area mask is ignored here, unlike Unity, which only samples areas in the mask.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            float nearest = float.PositiveInfinity;
            foreach (var (center, width, depth) in Host.navMesh)
            {
                var point = new Vector3(Math.Clamp(sourcePosition.x, center.x - width / 2, center.x + width / 2), center.y,
                    Math.Clamp(sourcePosition.z, center.z - depth / 2, center.z + depth / 2));
                float distance = Vector3.Distance(sourcePosition, point);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hit.position = point;
                }
            }
            return nearest <= maxDistance;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : UnityEngine.MonoBehaviour
    {
        public int value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke() => _listeners.ForEach(call => Host.Guard(() => call()));
    }
}

namespace UnityEngine.UI
{
    /// <summary>The uGUI button: a click invokes onClick.</summary>
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
