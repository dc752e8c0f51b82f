// Stand-in for the Unity engine's physics (Collider, BoxCollider, SphereCollider, Rigidbody,
// Collision, Physics): no gravity and no shapes but spheres. A collider is a sphere around its
// object's position; Host moves bodies and reports contacts each frame.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual float Radius => 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override float Radius => Math.Max(size.x, Math.Max(size.y, size.z)) / 2f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider other) => collider = other;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        // The nearest sphere along the ray within maxDistance; a sphere that holds the start is passed.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Host.Colliders())
            {
                var toCentre = c.transform.position - origin;
                float r = c.Radius, along = Vector3.Dot(toCentre, d), distance2 = Vector3.Dot(toCentre, toCentre);
                float miss = distance2 - along * along;
                if (distance2 <= r * r || miss > r * r) continue;
                float t = along - (float)Math.Sqrt(r * r - miss);
                if (t < 0f || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.Radius).ToArray();
    }
}
