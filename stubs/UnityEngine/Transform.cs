// Stand-in for Unity (UnityEngine): transforms. A transform has a parent chain, a position, a
// scale and a rotation about z; children keep their order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;
        private Vector3 scale = Vector3.one;
        internal float localAngle;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        public Vector3 position
        {
            get => parentTransform is null ? local : parentTransform.TransformPoint(local);
            set => local = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        internal float WorldAngle => localAngle + (parentTransform is null ? 0f : parentTransform.WorldAngle);

        public Vector3 eulerAngles
        {
            get => new Vector3(0f, 0f, Normalized(WorldAngle));
            // Only z is read in this stub, while Unity applies x and y as well.
            set => localAngle = value.z - (parentTransform is null ? 0f : parentTransform.WorldAngle);
        }

        public Quaternion rotation => new Quaternion { angle = WorldAngle };

        public Vector3 lossyScale
        {
            get
            {
                Vector3 up = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(up.x * scale.x, up.y * scale.y, up.z * scale.z);
            }
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position, lossy = lossyScale;
            float angle = WorldAngle;
            Detach();
            parentTransform = newParent;
            (newParent is null ? Engine.roots : newParent.children).Add(this);
            if (worldPositionStays)
            {
                Vector3 up = newParent is null ? Vector3.one : newParent.lossyScale;
                scale = new Vector3(Divided(lossy.x, up.x), Divided(lossy.y, up.y), Divided(lossy.z, up.z));
                SetWorld(world, angle);
            }
            Engine.WakeUp(gameObject);
        }

        /// <summary>An index past the end puts this transform last.</summary>
        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = parentTransform is null ? Engine.roots : parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(System.Math.Min(System.Math.Max(index, 0), siblings.Count), this);
        }

        /// <summary>Moves along this transform's own axes, by world units.</summary>
        public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z).Turned(WorldAngle);

        /// <summary>
        /// Only zAngle is applied here, while Unity turns about x and y too.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localAngle += zAngle;

        internal void SetWorld(Vector3 world, float angle)
        {
            position = world;
            localAngle = angle - (parentTransform is null ? 0f : parentTransform.WorldAngle);
        }

        internal void Detach() => (parentTransform is null ? Engine.roots : parentTransform.children).Remove(this);

        internal void CopyPose(Transform from)
        {
            local = from.local;
            scale = from.scale;
            localAngle = from.localAngle;
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = local + new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z).Turned(localAngle);
            return parentTransform is null ? inParent : parentTransform.TransformPoint(inParent);
        }

        private Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentTransform is null ? world : parentTransform.InverseTransformPoint(world);
            Vector3 turned = (inParent - local).Turned(-localAngle);
            return new Vector3(Divided(turned.x, scale.x), Divided(turned.y, scale.y), Divided(turned.z, scale.z));
        }

        private static float Divided(float value, float by) => by == 0f ? 0f : value / by;

        internal static float Normalized(float degrees) => ((degrees % 360f) + 360f) % 360f;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
