// Stand-in for the Unity engine's animation, light, rendering, particle, sound and camera components:
// not Unity's code. Nothing is drawn, animated or heard; each keeps what it is set to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material _material;
        public bool enabled = true;

        public Material material
        {
            get => _material ??= new Material(null);
            set => _material = value;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        /// <summary>
        /// The shader is ignored, unlike Unity, whose material renders with it.
        /// </summary>
        public Material(Shader shader)
        {
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity's Shader.Find, which returns null for a
        /// shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];
        public float startWidth = 1f;
        public float endWidth = 1f;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
    }

    public class ParticleSystem : Component
    {
    }

    public class AudioSource : Behaviour
    {
        internal bool isPlaying;
        public bool mute;
        public bool loop;
        public float volume = 1f;

        public void Play() => isPlaying = true;
    }

    /// <summary>A pinhole camera with a 60° vertical field on a 1920×1080 screen.</summary>
    public class Camera : Behaviour
    {
        internal const float Width = 1920, Height = 1080;
        private static readonly float Tan = MathF.Tan(MathF.PI / 6);

        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x - Width / 2) / (Height / 2) * Tan, (position.y - Height / 2) / (Height / 2) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        internal Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3(Width / 2 + local.x / local.z / Tan * Height / 2, Height / 2 + local.y / local.z / Tan * Height / 2, local.z);
        }
    }
}
