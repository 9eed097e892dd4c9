// Stand-in for Unity's Transform: the parent/child tree, sibling order, local and world position, rotation, scale.
namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal System.Collections.Generic.List<Transform> mChildren = new System.Collections.Generic.List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; } = Vector3.zero;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
            set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => mParent == null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }

        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

        public Transform parent
        {
            get => mParent;
            set => SetParent(value);
        }

        public Transform root
        {
            get
            {
                Transform tRoot = this;
                while (tRoot.mParent != null) tRoot = tRoot.mParent;
                return tRoot;
            }
        }

        public int childCount => mChildren.Count;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
        /// Unity throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => mChildren[index];

        // A point in this transform's space, in world space.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 tInParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return mParent == null ? tInParent : mParent.TransformPoint(tInParent);
        }

        // A world point, in this transform's space.
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 tInParent = mParent == null ? point : mParent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotation) * (tInParent - localPosition), localScale);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        // worldPositionStays keeps the world position, rotation and scale; otherwise the local values are kept.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.mParent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: a transform cannot become its own descendant.");
                    return;
                }
            }
            Vector3 tPosition = position;
            Quaternion tRotation = rotation;
            Vector3 tScale = lossyScale;

            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = parent;
            if (parent != null) parent.mChildren.Add(this);

            if (worldPositionStays)
            {
                position = tPosition;
                rotation = tRotation;
                localScale = parent == null ? tScale : Divide(tScale, parent.lossyScale);
            }
            if (!gameObject.activeInHierarchy) Engine.StopInactiveRoutines();
        }

        public void SetAsFirstSibling()
        {
            // For a transform with no parent this stub changes nothing, while Unity moves a root
            // object to the front of the scene's root objects.
            if (mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(0, this);
        }


        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }
}
