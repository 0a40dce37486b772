// Stand-in for the Unity engine: 2D physics the plain way, each collider an axis-aligned box.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Min => transform.position;
        internal virtual Vector2 Max => transform.position;

        internal bool Overlaps(Collider2D o) =>
            Min.x <= o.Max.x && o.Min.x <= Max.x && Min.y <= o.Max.y && o.Min.y <= Max.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The box ignores the transform's rotation, unlike Unity, where a BoxCollider2D turns with
        /// its object.
        /// </summary>
        internal override Vector2 Min => (Vector2)transform.position + offset - size / 2;
        internal override Vector2 Max => (Vector2)transform.position + offset + size / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box on the ray among the layers in the mask (by default all but layer 2); one the ray starts in is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~(1 << 2))
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0f, far = distance;
                if (!Slab(origin.x, d.x, c.Min.x, c.Max.x, ref near, ref far) || !Slab(origin.y, d.y, c.Min.y, c.Max.y, ref near, ref far)) continue;
                if (near < best.distance) best = new RaycastHit2D { collider = c, point = origin + d * near, distance = near };
            }
            if (best.collider == null) best.distance = 0f;
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
