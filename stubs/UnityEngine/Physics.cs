// Plain stand-in for the Unity engine's physics (Rigidbody, colliders, Physics.Raycast, LayerMask) and
// navigation (NavMesh, NavMeshAgent): upright capsules against boxes and each other, rays against
// both, and agents that head straight for their destination along the ground. Written from what
// src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Acceleration and Impulse; this stub has only Force and
    /// VelocityChange.
    /// </summary>
    public enum ForceMode { Force, VelocityChange }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        Vector3 force, change;

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Force) force += f; else change += f;
        }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += force / mass * dt + change;
                // Gravity here is a fixed 9.81 downward, whereas Unity applies Physics.gravity,
                // which scripts can change.
                if (useGravity) velocity.y -= 9.81f * dt;
                velocity *= Math.Max(0, 1 - drag * dt);
                transform.position += velocity * dt;
            }
            force = change = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal HashSet<Collider> overlaps = new HashSet<Collider>();
        internal override void AfterClone() { overlaps = new HashSet<Collider>(); }

        /// <summary>The distance along a unit ray to where it enters this collider; a ray that starts
        /// inside does not hit it.</summary>
        internal virtual float Intersect(Vector3 o, Vector3 d) { return -1; }
    }

    /// <summary>Always upright: a vertical segment swept by radius.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal Vector3 Bottom { get { return transform.position + center - Vector3.up * Math.Max(0, height / 2 - radius); } }
        internal Vector3 Top { get { return transform.position + center + Vector3.up * Math.Max(0, height / 2 - radius); } }

        internal Vector3 Closest(Vector3 p)
        {
            Vector3 b = Bottom;
            return new Vector3(b.x, Mathf.Clamp(p.y, b.y, Top.y), b.z);
        }

        internal override float Intersect(Vector3 o, Vector3 d)
        {
            if ((o - Closest(o)).sqrMagnitude < radius * radius) return -1;
            float best = float.MaxValue;
            Vector3 b = Bottom, top = Top;
            float a = d.x * d.x + d.z * d.z;
            if (a > 1e-9f)
            {
                float ox = o.x - b.x, oz = o.z - b.z;
                float bb = 2 * (ox * d.x + oz * d.z), cc = ox * ox + oz * oz - radius * radius;
                float disc = bb * bb - 4 * a * cc;
                if (disc >= 0)
                {
                    float t = (-bb - (float)Math.Sqrt(disc)) / (2 * a);
                    float y = o.y + t * d.y;
                    if (t >= 0 && y >= b.y && y <= top.y) best = t;
                }
            }
            foreach (Vector3 s in new[] { b, top })
            {
                Vector3 oc = o - s;
                float hb = Vector3.Dot(oc, d), c = oc.sqrMagnitude - radius * radius, disc = hb * hb - c;
                if (disc < 0) continue;
                float t = -hb - (float)Math.Sqrt(disc);
                if (t >= 0 && t < best) best = t;
            }
            return best == float.MaxValue ? -1 : best;
        }
    }

    /// <summary>A box turned with its transform; the ground.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3 Local(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position) - center; }

        /// <summary>The normal out of the box and how far p lies outside it (negative: inside).</summary>
        internal float Distance(Vector3 p, out Vector3 normal)
        {
            Vector3 l = Local(p), h = size / 2;
            Vector3 c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            Vector3 off = l - c;
            if (off.sqrMagnitude > 1e-12f)
            {
                normal = transform.rotation * off.normalized;
                return off.magnitude;
            }
            float[] depth = { h.x - Math.Abs(l.x), h.y - Math.Abs(l.y), h.z - Math.Abs(l.z) };
            int i = Array.IndexOf(depth, depth.Min());
            Vector3 n = i == 0 ? Vector3.right * Math.Sign(l.x) : i == 1 ? Vector3.up * Math.Sign(l.y) : Vector3.forward * Math.Sign(l.z);
            if (n == Vector3.zero) n = Vector3.up;
            normal = transform.rotation * n;
            return -depth[i];
        }

        internal override float Intersect(Vector3 o, Vector3 d)
        {
            Vector3 lo = Local(o), ld = Quaternion.Inverse(transform.rotation) * d, h = size / 2;
            float tmin = float.MinValue, tmax = float.MaxValue;
            float[] os = { lo.x, lo.y, lo.z }, ds = { ld.x, ld.y, ld.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) return -1; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax && tmin >= 0 ? tmin : -1;
        }
    }

    public static class Physics
    {
        const float Contact = 0.01f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, c => (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components<Collider>()).ToList();
        }

        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, Func<Collider, bool> filter)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(filter))
            {
                float t = c.Intersect(origin, d);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { distance = t, point = origin + d * t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>How deep the capsule sinks into the other collider (negative: the gap), and the
        /// way out of it.</summary>
        static float Penetration(CapsuleCollider cap, Collider other, out Vector3 normal)
        {
            normal = Vector3.up;
            if (other is BoxCollider box)
            {
                float deepest = float.MinValue;
                for (int i = 0; i <= 4; i++)
                {
                    float depth = cap.radius - box.Distance(Vector3.Lerp(cap.Bottom, cap.Top, i / 4f), out Vector3 n);
                    if (depth > deepest) { deepest = depth; normal = n; }
                }
                return deepest;
            }
            if (other is CapsuleCollider o)
            {
                Vector3 a, b;
                if (o.Bottom.y > cap.Top.y) { a = cap.Top; b = o.Bottom; }
                else if (o.Top.y < cap.Bottom.y) { a = cap.Bottom; b = o.Top; }
                else { a = cap.Bottom; b = o.Bottom; b.y = a.y; }
                Vector3 off = a - b;
                normal = off.sqrMagnitude > 1e-12f ? off.normalized : Vector3.right;
                return cap.radius + o.radius - off.magnitude;
            }
            return float.MinValue;
        }

        /// <summary>One physics step: bodies move, solid capsules are pushed out of what they sink
        /// into and told OnCollisionStay, trigger capsules are told OnTriggerExit.</summary>
        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders().ToList();
            foreach (Rigidbody body in PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components<Rigidbody>()).ToList())
            {
                body.Integrate(dt);
                CapsuleCollider cap = body.GetComponent<CapsuleCollider>();
                if (cap == null || body.isKinematic) continue;
                var others = colliders.Where(c => c.gameObject != body.gameObject).ToList();
                // Unity also sends OnTriggerEnter and OnTriggerStay, and sends trigger messages to
                // the other collider's object as well; this stub sends only OnTriggerExit, and
                // only to the moving capsule's own object.
                if (cap.isTrigger)
                {
                    var now = new HashSet<Collider>(others.Where(c => Penetration(cap, c, out _) > -Contact));
                    foreach (Collider left in cap.overlaps.Where(c => !now.Contains(c)).ToList())
                        Tell(body.gameObject, "OnTriggerExit", left);
                    cap.overlaps = now;
                    continue;
                }
                bool touched = false;
                foreach (Collider other in others.Where(c => !c.isTrigger))
                {
                    float depth = Penetration(cap, other, out Vector3 n);
                    if (depth <= -Contact) continue;
                    touched = true;
                    if (depth <= 0) continue;
                    body.transform.position += n * depth;
                    float into = Vector3.Dot(body.velocity, n);
                    if (into < 0) body.velocity -= n * into;
                }
                // Unity passes a Collision carrying contact data and also sends OnCollisionEnter
                // and OnCollisionExit; this stub sends only OnCollisionStay, with null as its
                // argument.
                if (touched) Tell(body.gameObject, "OnCollisionStay", null);
            }
        }

        static void Tell(GameObject g, string message, Collider other)
        {
            foreach (MonoBehaviour b in g.Components<MonoBehaviour>().Where(b => b.Running).ToList()) PlayerLoop.Send(b, message, other);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The walkable surface is the top of every solid box without a Rigidbody.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// areaMask is ignored here, and the search only looks straight down from maxDistance above
        /// the point, whereas Unity looks for the nearest NavMesh point within maxDistance in any
        /// direction.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default(NavMeshHit);
            if (!Physics.Cast(sourcePosition + Vector3.up * maxDistance, -Vector3.up, out RaycastHit ray, 2 * maxDistance,
                c => c is BoxCollider && !c.isTrigger && c.GetComponent<Rigidbody>() == null)) return false;
            hit.position = ray.point;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float baseOffset;
        public bool updatePosition = true;
        public bool updateRotation = true;
        Vector3 destination;
        bool hasDestination;

        /// <summary>
        /// Unity's SetDestination returns false when the destination cannot be requested; this stub
        /// accepts any target and always returns true.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        /// <summary>Straight for the destination at speed, along the ground; zero once there.</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                Vector3 to = destination - transform.position;
                to.y = 0;
                return !hasDestination || to.magnitude < 0.1f ? Vector3.zero : to.normalized * speed;
            }
        }

        internal void Tick(float dt)
        {
            Vector3 v = desiredVelocity;
            if (updatePosition)
            {
                Vector3 p = transform.position + v * dt;
                if (NavMesh.SamplePosition(p, out NavMeshHit ground, 5, NavMesh.AllAreas)) p.y = ground.position.y + baseOffset;
                transform.position = p;
            }
            if (updateRotation && v != Vector3.zero) transform.rotation = Quaternion.LookRotation(v);
        }
    }
}
