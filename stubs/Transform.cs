// Stand-in for the Unity engine's Transform: not Unity's code. A child's world position and
// rotation follow its parent's.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        /// <summary>
        /// Keeps world position and rotation but not world scale, unlike Unity's SetParent, which
        /// also adjusts localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Vector3 position
        {
            get => _parent ? _parent.TransformPoint(localPosition) : localPosition;
            set => localPosition = _parent ? _parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => _parent ? _parent.rotation * localRotation : localRotation;
            set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        internal Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale;

        internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }
    }
}
