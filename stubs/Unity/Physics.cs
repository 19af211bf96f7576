// Stand-in for Unity (UnityEngine): plain physics. Colliders are axis-aligned boxes in world space;
// triggers and first contacts send their messages each fixed step; rays hit the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A capsule is treated as its bounding box here, unlike Unity, which tests the rounded shape.
    /// </summary>
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal virtual Vector3 Size => Vector3.one;
        internal virtual Vector3 Center => Vector3.zero;

        /// <summary>
        /// The box ignores the transform's rotation and stays axis-aligned in world space, unlike
        /// Unity, whose colliders turn with their object.
        /// </summary>
        internal (Vector3 min, Vector3 max) Box()
        {
            Vector3 c = transform.TransformPoint(Center), s = Vector3.Scale(Size, transform.lossyScale) * 0.5f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
        internal override Vector3 Center => center;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Size => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
        internal override Vector3 Center => center;
    }

    /// <summary>Has no mesh here: a unit box scaled by its transform.</summary>
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>A force over one physics step, or an impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force * ((mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass);

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Layer 2, Ignore Raycast, as in Unity.</summary>
        public const int IgnoreRaycastLayer = 2;
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();

        static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static void Send(Collider to, string message, object argument)
        {
            foreach (MonoBehaviour m in to.gameObject.GetComponents<MonoBehaviour>())
                if (!m.destroyed) Engine.Call(m, message, argument);
        }

        /// <summary>One fixed step: bodies move by their velocity, then trigger and contact messages go out.</summary>
        internal static void Simulate()
        {
            // Bodies with useGravity set get no gravity in this stub, unlike Unity, which adds it
            // each physics step.
            foreach (Rigidbody body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                if (!body.isKinematic)
                {
                    body.velocity *= Math.Max(0f, 1f - body.drag * Time.fixedDeltaTime);
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                }
            var live = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb) || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? ra == null && rb == null : !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic)) continue;
                    now.Add((a, b));
                    bool stay = contacts.Contains((a, b));
                    if (trigger)
                    {
                        string message = stay ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a, message, b);
                        Send(b, message, a);
                    }
                    else if (!stay)
                    {
                        // Only OnCollisionEnter is sent; this stub never sends OnCollisionStay or
                        // OnCollisionExit, both of which Unity sends.
                        Send(a, "OnCollisionEnter", new Collision { collider = b });
                        Send(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            var live2 = new HashSet<Collider>(Live());
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
                if ((a.isTrigger || b.isTrigger) && live2.Contains(a) && live2.Contains(b))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        /// <summary>The nearest collider entered; one holding the origin is not hit; triggers are.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Live().Where(c => c.gameObject.layer != IgnoreRaycastLayer))
            {
                var (min, max) = c.Box();
                // Growing the box by the radius replaces a true sphere sweep, so near box corners
                // this stub reports hits that Unity would miss.
                Vector3 grow = new Vector3(radius, radius, radius);
                float? t = Enter(origin, d, min - grow, max + grow);
                if (t.HasValue && t.Value <= maxDistance && t.Value < best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * t.Value, distance = t.Value };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            SphereCast(origin, 0f, direction, out hitInfo, maxDistance);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        /// <summary>Distance along the ray at which it enters the box; null if it misses or starts inside.</summary>
        static float? Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : (float?)null;
        }
    }
}
