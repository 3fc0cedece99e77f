// Stand-in for Unity's Transform and RectTransform: a parent and ordered children, local and world
// position, scale and rotation (rotation kept as Euler angles). World position is the parent's world
// position plus the parent's world scale times the local position; rotation does not turn children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            // Rotations combine by adding Euler angles, which matches Unity's quaternion product
            // only when both parent and child turn about the z axis alone.
            get { return _parent == null ? localRotation : new Quaternion(_parent.rotation.euler + localRotation.euler); }
            set { localRotation = _parent == null ? value : new Quaternion(value.euler - _parent.rotation.euler); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public void Rotate(Vector3 eulers) { localRotation = new Quaternion(localRotation.euler + eulers); }

        /// <summary>
        /// Only the world position is kept across the reparent here; Unity's SetParent also keeps
        /// world rotation and scale by changing the local ones.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            SetParentRaw(newParent);
            position = world;
            gameObject.RefreshActive();
        }

        internal void SetParentRaw(Transform newParent)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); }
        }

        public void SetAsFirstSibling()
        {
            if (_parent != null) { _parent.children.Remove(this); _parent.children.Insert(0, this); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
