// Stand-in for the Unity engine's physics (colliders, rigidbodies, overlap and ray queries): not
// Unity's code. Spheres and oriented boxes, gravity, and moves refused where they would push into a
// solid collider, friction on floors; no bounce or rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only sphere and box colliders exist in this stub, unlike Unity, which also has capsule, mesh
    /// and other shapes.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 worldCenter => transform.TransformPoint(center);

        /// <summary>Distance from the surface to a sphere's surface; below zero they overlap.</summary>
        internal abstract float SphereGap(Vector3 point, float radius);

        /// <summary>Where a ray enters the collider; a ray that starts inside or on it does not.</summary>
        internal abstract bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override float SphereGap(Vector3 point, float r) => Vector3.Distance(point, worldCenter) - r - worldRadius;

        internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Vector3 oc = origin - worldCenter;
            float r = worldRadius;
            float b = Vector3.Dot(oc, direction);
            float disc = b * b - (Vector3.Dot(oc, oc) - r * r);
            distance = -b - MathF.Sqrt(Math.Max(disc, 0));
            normal = (origin + direction * distance - worldCenter).normalized;
            return oc.magnitude > r + 1e-4f && disc >= 0 && distance > 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal Vector3 Axis(int i) => transform.rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);

        internal override float SphereGap(Vector3 point, float r)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - worldCenter);
            Vector3 h = half;
            Vector3 outside = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                outside[i] = Math.Max(Math.Abs(local[i]) - h[i], 0);
            }
            return outside.magnitude - r;
        }

        internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - worldCenter);
            Vector3 d = inverse * direction;
            Vector3 h = half;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    normal = Axis(i) * -Math.Sign(d[i]);
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near > 1e-4f && near <= far;
        }
    }

    public enum RigidbodyConstraints
    {
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public enum ForceMode
    {
        Acceleration = 5
    }

    /// <summary>
    /// This stub's body has no mass, drag or angular velocity, unlike Unity's Rigidbody.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>Only Acceleration is used: the force, times the step, is added to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.deltaTime;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
        internal float distance;

        /// <summary>
        /// Always the collider's transform in this stub; Unity gives the transform of the attached
        /// Rigidbody when the collider has one.
        /// </summary>
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        private const int AllLayers = ~0;
        private const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Colliders(int layerMask) =>
            Host.Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Colliders(layerMask).Where(c => c.SphereGap(position, radius) <= 0).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask = DefaultRaycastLayers)
        {
            direction = direction.normalized;
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Colliders(layerMask))
            {
                if (c.Cast(origin, direction, out float distance, out Vector3 normal) && distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, collider = c, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>How far apart two colliders are; below zero they overlap.</summary>
        internal static float Gap(Collider a, Collider b)
        {
            if (a is SphereCollider s)
            {
                return b.SphereGap(s.worldCenter, s.worldRadius);
            }
            if (b is SphereCollider t)
            {
                return a.SphereGap(t.worldCenter, t.worldRadius);
            }
            var p = (BoxCollider)a;
            var q = (BoxCollider)b;
            Vector3 between = q.worldCenter - p.worldCenter;
            var axes = new List<Vector3>();
            for (int i = 0; i < 3; i++)
            {
                axes.Add(p.Axis(i));
                axes.Add(q.Axis(i));
                for (int j = 0; j < 3; j++)
                {
                    axes.Add(Vector3.Cross(p.Axis(i), q.Axis(j)));
                }
            }
            float gap = float.NegativeInfinity;
            foreach (Vector3 axis in axes.Where(v => v.magnitude > 1e-4f).Select(v => v.normalized))
            {
                gap = Math.Max(gap, Math.Abs(Vector3.Dot(between, axis)) - Extent(p, axis) - Extent(q, axis));
            }
            return gap;
        }

        private static float Extent(BoxCollider box, Vector3 axis)
        {
            Vector3 h = box.half;
            return h.x * Math.Abs(Vector3.Dot(box.Axis(0), axis)) + h.y * Math.Abs(Vector3.Dot(box.Axis(1), axis))
                + h.z * Math.Abs(Vector3.Dot(box.Axis(2), axis));
        }
    }
}
