// Stand-in for the Unity engine (not Unity's code): Transform (a child's world position is its parent's plus a local offset).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 local;
        internal Quaternion rot = Quaternion.identity;
        internal Vector3 scale = new Vector3(1, 1, 1);
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        protected Transform() { }

        public Vector3 position
        {
            // World position adds only the parent's position to the local offset, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { Check(); return parentT == null ? local : parentT.position + local; }
            set { Check(); local = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation { get => rot; set => rot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        public Transform parent
        {
            get => parentT;
            set
            {
                if (value == this || ReferenceEquals(value, parentT)) return;
                for (var t = value; t != null; t = t.parentT) if (t == this) return;
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }
}
