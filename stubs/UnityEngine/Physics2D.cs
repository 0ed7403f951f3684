// Stand-in for the Unity engine, not a rebuild of it: 2D physics with circle colliders, bodies
// moved by their velocity (no gravity, no collisions), raycasts and overlap queries.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }

        // A force over one fixed step on a body of mass 1.
        public void AddForce(Vector2 force) => velocity += force * Engine.step;

        public void AddTorque(float torque) => angularVelocity += torque * Engine.step;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        internal static Collider2D[] Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.gameObject.running && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        internal static bool Overlap(Collider2D c, Vector2 point, float radius)
        {
            double dx = c.transform.position.x - point.x, dy = c.transform.position.y - point.y;
            return Math.Sqrt(dx * dx + dy * dy) <= c.radius + radius;
        }

        // The nearest collider on the ray; a ray starting inside a collider hits it at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Vector2 center = c.transform.position;
                double mx = origin.x - center.x, my = origin.y - center.y;
                double b = mx * d.x + my * d.y, q = mx * mx + my * my - c.radius * c.radius;
                double disc = b * b - q;
                if ((q > 0 && b > 0) || disc < 0) continue;
                float t = (float)Math.Max(0, -b - Math.Sqrt(disc));
                if (t > distance || (best.collider != null && t >= best.distance)) continue;
                best.collider = c;
                best.distance = t;
                best.point = origin + d * t;
                best.normal = q > 0 ? (best.point - center).normalized : -d;
            }
            return best;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).Where(c => Overlap(c, point, radius)).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
    }
}
