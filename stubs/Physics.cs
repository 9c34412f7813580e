// A stand-in for Unity's physics (UnityEngine): colliders as world boxes, gravity, resting, triggers, sphere casts; not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;

        internal abstract Vector3 HalfSize { get; }
        internal bool Live => enabled && gameObject.activeInHierarchy && gameObject.InScene;

        internal (Vector3 min, Vector3 max) Box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                // Rotation moves the box's center but never turns the box, and every shape counts
                // as a box; Unity keeps each collider's own shape and orientation.
                Vector3 middle = transform.position + transform.rotation * Vector3.Scale(s, center), half = Vector3.Scale(s, HalfSize);
                return (middle - half, middle + half);
            }
        }

        public override string ToString() => $"{GetType().Name} {(enabled ? "on" : "off")}{(isTrigger ? " trigger" : "")}";
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 HalfSize => new Vector3(radius, System.Math.Max(height / 2, radius), radius);
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>
        /// Moves the body at once; Unity moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        /// <summary>
        /// Adds the force to velocity unchanged and ignores the mode, as an impulse would act on a
        /// body of mass one; Unity divides an impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        public override string ToString() => $"Rigidbody{(isKinematic ? " kinematic" : "")} velocity {velocity}";
    }

    public static class Physics
    {
        const float Gravity = 9.81f;
        static HashSet<(Collider, Collider)> Contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;

        static bool Moving(Collider c) => c.GetComponentInParent<Rigidbody>() is Rigidbody body && !body.isKinematic;

        // Against non-trigger colliders, leaving out those that already hold the start of the cast.
        public static bool SphereCast(Ray ray, float radius, float maxDistance)
        {
            Vector3 start = ray.origin, end = ray.origin + ray.direction * maxDistance, r = new Vector3(radius, radius, radius);
            var swept = (new Vector3(System.Math.Min(start.x, end.x), System.Math.Min(start.y, end.y), System.Math.Min(start.z, end.z)) - r,
                new Vector3(System.Math.Max(start.x, end.x), System.Math.Max(start.y, end.y), System.Math.Max(start.z, end.z)) + r);
            // Unity's casts hit triggers by default, unlike this one.
            return Colliders().Any(c => !c.isTrigger && Overlap(swept, c.Box) && !Overlap((start, start), c.Box));
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider> all = Colliders();
            foreach (Rigidbody body in all.Select(c => c.gameObject).Distinct().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                if (body.useGravity) body.velocity.y -= Gravity * dt;
                body.transform.position += body.velocity * dt;
                // A falling body comes to rest on top of a collider that does not move by itself.
                foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger))
                {
                    foreach (Collider other in all.Where(c => !c.isTrigger && c.gameObject != body.gameObject && !Moving(c)))
                    {
                        var (mine, theirs) = (own.Box, other.Box);
                        if (Overlap(mine, theirs) && mine.min.y >= (theirs.min.y + theirs.max.y) / 2)
                        {
                            body.transform.position += new Vector3(0, theirs.max.y - mine.min.y, 0);
                            body.velocity = Vector3.zero;
                        }
                    }
                }
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Any pair that includes a trigger gets events here; Unity needs a Rigidbody
                    // on at least one of the two.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.Box, b.Box)) touching.Add((a, b));
                }
            }
            foreach (var (a, b) in Contacts.Where(p => !touching.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Send("OnTriggerExit", a, b);
            foreach (var (a, b) in touching)
            {
                if (!Contacts.Contains((a, b))) Send("OnTriggerEnter", a, b);
                Send("OnTriggerStay", a, b);
            }
            Contacts = touching;
            // Particles reach as far as the colliders on their own object.
            foreach (ParticleSystem particles in Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<ParticleSystem>()).Where(p => p.emitting).ToList())
            {
                foreach (Collider reach in particles.gameObject.components.OfType<Collider>().Where(c => c.enabled))
                {
                    foreach (Collider hit in all.Where(c => !c.isTrigger && c.gameObject != particles.gameObject && Overlap(reach.Box, c.Box)))
                    {
                        Host.SendMessage(hit.gameObject, "OnParticleCollision", particles.gameObject);
                    }
                }
            }
        }

        // Each side hears of the other, while both are still there.
        static void Send(string message, Collider a, Collider b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self.Live && other.Live) Host.SendMessage(self.gameObject, message, other);
            }
        }
    }
}
