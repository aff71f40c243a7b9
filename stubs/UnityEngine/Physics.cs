// Stand-in for the Unity engine (not the engine): plain physics. Colliders are axis-aligned
// boxes; bodies fall, move by their velocity and land on solid ground; triggers report overlaps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds { center = transform.position + center, size = size };
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic, useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force / mass : force;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++) if (a.min[i] > b.max[i] || b.min[i] > a.max[i]) return false;
            return true;
        }

        // The nearest hit within maxDistance; a collider the ray starts inside is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            foreach (var c in Colliders())
            {
                Bounds b = c.bounds;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (System.Math.Abs(d[i]) < 1e-7f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= maxDistance && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit { point = origin + d * near, collider = c, distance = near };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

        /// <summary>
        /// The query argument is ignored here, so triggers are always returned, unlike Unity, where
        /// Ignore leaves them out.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c.bounds, position) <= radius).ToArray();

        static float Distance(Bounds b, Vector3 p)
        {
            Vector3 max = b.max, min = b.min;
            Vector3 closest = new Vector3(System.Math.Clamp(p.x, min.x, max.x), System.Math.Clamp(p.y, min.y, max.y), System.Math.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(closest, p);
        }

        internal static void Step(float dt)
        {
            var cols = Colliders();
            var solid = cols.Where(g => !g.isTrigger && g.GetComponent<Rigidbody>() == null).ToArray();
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
                Vector3 from = rb.transform.position;
                rb.transform.position = from + rb.velocity * dt;
                Collider own = rb.GetComponent<Collider>();
                // Only landing on top is resolved here: a body moving sideways or upward passes
                // through solid colliders, which Unity would block.
                if (own == null || !own.enabled || own.isTrigger || rb.velocity.y > 0) continue;
                foreach (var ground in solid)
                {
                    Bounds b = own.bounds, g = ground.bounds;
                    float rise = g.max.y - b.min.y, fell = from.y - rb.transform.position.y;
                    b.center.y += rise;
                    if (rise > 0 && rise <= fell + 0.001f && Overlap(b, g))
                    {
                        rb.transform.position += Vector3.up * rise;
                        rb.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && Overlap(cols[i].bounds, cols[j].bounds))
                    {
                        now.Add((cols[i], cols[j]));
                        if (touching.Contains((cols[i], cols[j]))) continue;
                        cols[i].gameObject.Send("OnTriggerEnter", cols[j]);
                        cols[j].gameObject.Send("OnTriggerEnter", cols[i]);
                    }
            // Pairs that stop overlapping are dropped without a message here, unlike Unity, which
            // sends OnTriggerExit for them.
            touching = now;
        }
    }
}
