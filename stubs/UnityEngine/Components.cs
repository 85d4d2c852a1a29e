// Plain stand-in for Unity's built-in components and services: physics without a physics engine,
// NavMeshAgent, Camera, Input, Time, PlayerPrefs, Debug, and the parts that only keep their state
// (no renderer, sound or particles).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        // Set by the host.
        public static Vector3 mousePosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Does nothing in this stub, while Unity draws the ray in the scene view for the given
        /// duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        bool kinematic;

        // A body made kinematic stops: it keeps no velocity for when it is released.
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        /// <summary>
        /// Matches ForceMode.Force at Unity's default fixed step of 0.02 seconds: the force is
        /// divided by mass and scaled by the step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force / mass * 0.02f;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Half the size of the axis-aligned box around the collider, in world units.
        internal virtual Vector3 half => Vector3.zero;
        /// <summary>
        /// The centre is always the object's position; Unity adds the collider's own centre offset,
        /// which this stub has no member for.
        /// </summary>
        internal Vector3 center => transform.position;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
        internal override Vector3 half => Vector3.one * worldRadius;
    }

    // The box turns with nothing: rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
    }

    // Takes no part in overlaps; the slip is the velocity of the body above along the wheel's right.
    public class WheelCollider : Collider
    {
        public bool GetGroundHit(out WheelHit hit)
        {
            Rigidbody body = attachedRigidbody;
            // Reports a hit whenever a body is attached, even in the air, whereas Unity returns
            // false when the wheel touches nothing.
            hit = new WheelHit { sidewaysSlip = body == null ? 0 : Vector3.Dot(body.velocity, transform.right) };
            return body != null;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.Live().OfType<Collider>().Where(c => c.enabled && !(c is WheelCollider)).ToList();

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // One fixed step: bodies fall and move, floors hold them, then overlaps send their messages.
        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var body in Host.Live().OfType<Rigidbody>().Where(b => !b.isKinematic).ToList())
            {
                body.velocity += gravity * 0.02f;
                body.transform.position += body.velocity * 0.02f;
                var own = body.GetComponent<Collider>();
                if (own != null && own.enabled)
                    foreach (var floor in colliders)
                        if (!floor.isTrigger && floor.attachedRigidbody == null && floor != own) Land(body, own, floor);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    if (a.transform.root == b.transform.root || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool first = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        // Only enter and stay messages are sent: no exit messages, unlike Unity.
                        // Overlapping solid bodies are not pushed apart, and only Land moves a
                        // body.
                        if (first) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                        Tell(a, "OnTriggerStay", b);
                        Tell(b, "OnTriggerStay", a);
                    }
                    else if (first)
                    {
                        Vector3 relative = Velocity(a) - Velocity(b);
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = relative });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = relative });
                    }
                }
            touching = now;
        }

        static Vector3 Velocity(Collider c) => c.attachedRigidbody?.velocity ?? Vector3.zero;

        static void Tell(Collider c, string message, object arg)
        {
            foreach (var component in c.gameObject.components.ToList()) Host.Send(component, message, arg);
        }

        // A body sunk into the top face below its centre is set back on it and loses its downward speed.
        static void Land(Rigidbody body, Collider own, Collider floor)
        {
            Vector3 a = own.center, ah = own.half, b = floor.center, bh = floor.half;
            float top = b.y + bh.y, bottom = a.y - ah.y;
            if (a.y < top || bottom >= top || Math.Abs(a.x - b.x) >= ah.x + bh.x || Math.Abs(a.z - b.z) >= ah.z + bh.z) return;
            body.transform.position += Vector3.up * (top - bottom);
            if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (b is SphereCollider && !(a is SphereCollider)) (a, b) = (b, a);
            Vector3 d = b.center - a.center, ah = a.half, bh = b.half;
            if (a is SphereCollider sa && b is SphereCollider sb) return d.magnitude < sa.worldRadius + sb.worldRadius;
            if (a is SphereCollider s)
            {
                var nearest = new Vector3(Math.Clamp(-d.x, -bh.x, bh.x), Math.Clamp(-d.y, -bh.y, bh.y), Math.Clamp(-d.z, -bh.z, bh.z));
                return (nearest + d).magnitude < s.worldRadius;
            }
            return Math.Abs(d.x) < ah.x + bh.x && Math.Abs(d.y) < ah.y + bh.y && Math.Abs(d.z) < ah.z + bh.z;
        }

        // The nearest collider that the ray enters within maxDistance; one that holds the origin is skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Colliders())
            {
                Vector3 o = ray.origin - c.center, d = ray.direction, h = c.half;
                float enter;
                if (c is SphereCollider sphere)
                {
                    float r = sphere.worldRadius, along = Vector3.Dot(o, d), disc = along * along - Vector3.Dot(o, o) + r * r;
                    if (o.magnitude <= r || disc < 0) continue;
                    enter = -along - MathF.Sqrt(disc);
                }
                else
                {
                    if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y && Math.Abs(o.z) <= h.z) continue;
                    float near = float.MinValue, far = float.MaxValue;
                    for (int i = 0; i < 3; i++)
                    {
                        float oi = Axis(o, i), di = Axis(d, i), hi = Axis(h, i);
                        if (Math.Abs(di) < 1e-6f) { if (Math.Abs(oi) > hi) far = -1; continue; }
                        float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    if (near > far) continue;
                    enter = near;
                }
                if (enter < 0 || enter > maxDistance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = ray.origin + d * enter, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8;
        public Vector3 velocity { get; private set; }
        Vector3 destination;
        bool moving;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            // Always returns true; no NavMesh is consulted, unlike Unity, which can refuse a
            // destination.
            return true;
        }

        // Straight toward the destination at speed, along the ground (its height is left to the body), facing the way it goes.
        void Update()
        {
            Vector3 to = destination - transform.position;
            to.y = 0;
            float step = speed * Time.deltaTime;
            if (moving && to.magnitude > step)
            {
                Vector3 way = to.normalized;
                transform.position += way * step;
                transform.rotation = Quaternion.LookRotation(way);
                velocity = way * speed;
                return;
            }
            if (moving) transform.position += to;
            moving = false;
            velocity = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // An 800 by 600 screen, 100 pixels a unit, centred on the camera; z passes through.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 400) / 100, p.y + (position.y - 300) / 100, position.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class GUIText : Behaviour
    {
        public string text;
    }
}
