// Stand-in for the Unity engine (not Unity's code): 2D colliders and bodies that keep values, and a point-query Raycast.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        internal virtual bool Contains(Vector2 p) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = new Vector2(1, 1);
        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal override bool Contains(Vector2 p)
        {
            Vector3 s = go.tr.localScale;
            Vector2 c = go.tr.position;
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }

    /// <summary>
    /// With no Contains override, a circle collider is never hit by Raycast in this stub, unlike
    /// Unity.
    /// </summary>
    public sealed class CircleCollider2D : Collider2D { }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7,
    }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] float m_AngularVelocity;
        [SerializeField] RigidbodyConstraints2D m_Constraints;

        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public RigidbodyConstraints2D constraints { get => m_Constraints; set => m_Constraints = value; }

        const float FixedStep = 0.02f;

        public void AddForce(Vector2 force) => velocity += force * FixedStep;
        public void AddTorque(float torque) => m_AngularVelocity += torque * FixedStep;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider ? collider.gameObject : null;
        public Transform transform => collider ? collider.transform : null;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only tests whether origin lies inside a box collider and ignores direction, picking the
        /// lowest z. Unity casts a ray along the direction instead.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D best = null;
            float bestZ = 0;
            foreach (var c in EngineLoop.colliders)
            {
                if (!c.Alive || !c.enabled || !c.go.activeInHierarchy || !c.Contains(origin)) continue;
                float z = c.go.tr.position.z;
                if (best == null || z <= bestZ) { best = c; bestZ = z; }
            }
            return best == null ? default : new RaycastHit2D { collider = best };
        }
    }
}
