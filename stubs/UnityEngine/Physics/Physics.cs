// Stand-in for Unity's physics (Unity engine replacement): colliders are boxes (axis-aligned at their transforms) or
// spheres; Raycast, OverlapSphere and trigger/collision enter, stay and exit are computed from them in
// the engine step. Each step moves a non-kinematic rigidbody by its velocity (forces change the velocity; gravity
// where it uses gravity), stopped by the ground (y = 0) and the solid colliders in its way, with friction on contact.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Shapes come down to boxes and spheres that ignore rotation. Simulate first moves the bodies,
    /// then compares the pairs touching now with those of the previous step to choose Enter, Stay
    /// or Exit, and ResetWorld clears that memory. Unlike Unity, ForceMode has no VelocityChange
    /// and CollisionFlags has no Sides.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Collide = 2 }
    public enum CollisionFlags { None = 0, Above = 2, Below = 4 }

    /// <summary>
    /// This stub's material is empty, unlike Unity's, which carries friction and bounciness; here
    /// contact friction is always the fixed Friction constant and nothing bounces.
    /// </summary>
    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        bool enabledFlag = true;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        internal virtual bool IsSphere { get { return false; } }
        internal virtual float WorldRadius { get { return 0.5f; } }
        internal virtual Vector3 WorldExtents { get { return Vector3.Scale(Abs(transform.lossyScale), Vector3.one * 0.5f); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        public Bounds bounds
        {
            get
            {
                // Unity's bounds enclose the rotated shape; here a box ignores the transform's
                // rotation, so a rotated box keeps its unrotated extents.
                return IsSphere ? new Bounds(WorldCenter, Vector3.one * WorldRadius * 2f) : new Bounds(WorldCenter, WorldExtents * 2f);
            }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            if (IsSphere)
            {
                Vector3 d = position - WorldCenter;
                return d.magnitude <= WorldRadius ? position : WorldCenter + d.normalized * WorldRadius;
            }
            Bounds b = bounds;
            return Vector3.Max(b.min, Vector3.Min(b.max, position));
        }

        internal bool Live { get { return !destroyed && enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override Vector3 WorldExtents { get { return Vector3.Scale(Abs(transform.lossyScale), size * 0.5f); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override bool IsSphere { get { return true; } }
        internal override float WorldRadius { get { Vector3 s = Abs(transform.lossyScale); return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        /// <summary>
        /// Unity's capsule is rounded and can lie along x, y or z; this stub treats it as a box
        /// whose height always runs along y.
        /// </summary>
        internal override Vector3 WorldExtents { get { return Vector3.Scale(Abs(transform.lossyScale), new Vector3(radius, height * 0.5f, radius)); } }
    }

    /// <summary>
    /// Unity uses the mesh's shape; this stub has no mesh, so it falls back to the base box sized
    /// by the transform's scale.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override Vector3 WorldExtents { get { return Vector3.Scale(Abs(transform.lossyScale), new Vector3(radius, height * 0.5f, radius)); } }

        /// <summary>Moves by the motion; the ground is y = 0 or the top of a collider below (one it can step onto). The
        /// object stands on the ground where it is (it was placed there), and stays off it while it is above (a climb).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Unlike Unity, walls and ceilings never stop this motion and no hit callback is sent;
            // only the ground test limits it, and the result is never Sides or Above.
            Vector3 target = transform.position + motion;
            float feet = height * 0.5f - center.y;
            float ground = Physics.GroundBelow(this, target + Vector3.up * feet, feet + 0.5f);
            bool grounded = target.y <= ground + 1e-3f && motion.y <= 0f;
            if (grounded) target.y = ground;
            transform.position = target;
            return grounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Only stored in this stub; unlike Unity, no step ever rotates a body by it.
        /// </summary>
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class Joint : Component { public Rigidbody connectedBody; }
    public class FixedJoint : Joint { }

    public struct RaycastHit
    {
        Collider hitCollider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        internal RaycastHit(Collider c, Vector3 p, Vector3 n, float d) { hitCollider = c; point = p; normal = n; distance = d; }
        public Collider collider { get { return hitCollider; } }
        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
    }

    /// <summary>
    /// Unity's Collision also gives the contact points and relative velocity; this one holds only
    /// the other collider.
    /// </summary>
    public class Collision
    {
        internal Collider other;
        public Collider collider { get { return other; } }
        public Transform transform { get { return other.transform; } }
        public Rigidbody rigidbody { get { return other.attachedRigidbody; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        int mask;
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        /// <summary>Built-in layers keep Unity's numbers; the project's own layers are numbered from 8 as first named.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            // Unity returns -1 for any name the project has not defined; this stub instead adds an
            // unknown name as the next layer, up to 32 layers.
            if (names.Count >= 32 || string.IsNullOrEmpty(layerName)) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static float defaultContactOffset = 0.01f;
        public static bool queriesHitTriggers = true;

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The colliders that exist, in the order they were made (the engine registers each one when it is added).
        static readonly List<Collider> registered = new List<Collider>();
        internal static void Register(Collider c) { registered.Add(c); }
        internal static void Unregister(Collider c) { registered.Remove(c); }

        static List<Collider> Colliders() { return registered.Where(c => c.Live).ToList(); }

        internal static bool Intersect(Collider c, Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 o = ray.origin, d = ray.direction;
            if (c.IsSphere)
            {
                Vector3 m = o - c.WorldCenter;
                float r = c.WorldRadius;
                float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
                if (cc <= 0f) return false; // a ray does not detect a collider that it starts inside
                if (b > 0f) return false;
                float disc = b * b - cc;
                if (disc < 0f) return false;
                float t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
                if (t > maxDistance) return false;
                distance = t;
                normal = (ray.GetPoint(t) - c.WorldCenter).normalized;
                return true;
            }
            Bounds bx = c.bounds;
            float tmin = 0f, tmax = maxDistance;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < bx.min[i] || o[i] > bx.max[i]) return false;
                    continue;
                }
                float inv = 1f / d[i];
                float t1 = (bx.min[i] - o[i]) * inv, t2 = (bx.max[i] - o[i]) * inv;
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0) return false; // the ray starts inside the box: not detected, as in Unity
            distance = tmin;
            Vector3 n = Vector3.zero; n[axis] = sign; normal = n;
            return true;
        }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        static List<RaycastHit> Hits(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var c in registered)
            {
                if (!InMask(c, layerMask) || (c.isTrigger && !triggers) || !c.Live) continue;
                if (Intersect(c, ray, maxDistance, out float d, out Vector3 n)) hits.Add(new RaycastHit(c, ray.GetPoint(d), n, d));
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            var hits = Hits(ray, maxDistance, layerMask, q);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray) { return Hits(ray, float.PositiveInfinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray(); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return Hits(ray, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray(); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(new Ray(origin, direction), maxDistance); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders().Where(c => InMask(c, layerMask) && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        internal static float GroundBelow(Collider self, Vector3 from, float maxDrop)
        {
            float ground = 0f;
            foreach (var c in Colliders())
            {
                if (c == self || c.isTrigger) continue;
                Bounds b = c.bounds;
                if (from.x < b.min.x || from.x > b.max.x || from.z < b.min.z || from.z > b.max.z) continue;
                if (b.max.y <= from.y + 1e-3f && b.max.y > ground) ground = b.max.y;
            }
            return ground;
        }

        static bool Overlaps(Collider a, Collider b)
        {
            if (a.IsSphere && b.IsSphere)
            {
                float r = a.WorldRadius + b.WorldRadius;
                return (a.WorldCenter - b.WorldCenter).sqrMagnitude <= r * r;
            }
            if (a.IsSphere) return (b.ClosestPoint(a.WorldCenter) - a.WorldCenter).sqrMagnitude <= a.WorldRadius * a.WorldRadius;
            if (b.IsSphere) return (a.ClosestPoint(b.WorldCenter) - b.WorldCenter).sqrMagnitude <= b.WorldRadius * b.WorldRadius;
            return a.bounds.Intersects(b.bounds);
        }

        static bool Moves(Collider c) { return c.attachedRigidbody != null || c is CharacterController; }

        const float Friction = 0.6f;

        /// <summary>Moves the rigidbodies for one step: a body's bounds (its own solid colliders, or a point) sweep along
        /// its motion to the first solid in the way, give up the velocity into it (and, by friction, part of the sliding
        /// velocity) and slide along it with the rest of the motion.</summary>
        static void MoveBodies(float dt)
        {
            var solids = Colliders().Where(c => !c.isTrigger).ToList();
            var bodies = Engine.ActiveObjects().SelectMany(g => g.components).OfType<Rigidbody>().Where(r => !r.destroyed && !r.isKinematic).ToList();
            foreach (var rb in bodies)
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                Vector3 motion = rb.velocity * dt;
                var own = solids.Where(c => c.attachedRigidbody == rb).ToList();
                for (int pass = 0; pass < 3 && motion.sqrMagnitude > 1e-12f; pass++)
                {
                    Vector3 min = rb.transform.position, max = min;
                    if (own.Count > 0) { min = own[0].bounds.min; max = own[0].bounds.max; }
                    foreach (var c in own) { min = Vector3.Min(min, c.bounds.min); max = Vector3.Max(max, c.bounds.max); }
                    Vector3 center = (min + max) * 0.5f, half = (max - min) * 0.5f;
                    float first = 1f;
                    Vector3 normal = Vector3.zero;
                    // Unity has no built-in ground; this stub stops a falling body at y = 0 even
                    // when no collider is there.
                    if (motion.y < 0f && min.y >= -1e-3f && min.y + motion.y < 0f) { first = Math.Max(0f, min.y / -motion.y); normal = Vector3.up; }
                    foreach (var c in solids)
                    {
                        if (own.Contains(c)) continue;
                        Bounds b = c.bounds;
                        if (Sweep(b.min - half, b.max + half, center, motion, out float t, out Vector3 n) && t < first) { first = t; normal = n; }
                    }
                    rb.transform.position += motion * first;
                    if (normal == Vector3.zero) break;
                    float into = Vector3.Dot(rb.velocity, normal);
                    if (into < 0f)
                    {
                        rb.velocity -= normal * into;
                        float slide = rb.velocity.magnitude, loss = Friction * -into;
                        rb.velocity = slide <= loss ? Vector3.zero : rb.velocity * ((slide - loss) / slide);
                    }
                    motion *= 1f - first;
                    motion -= normal * Vector3.Dot(motion, normal);
                }
            }
        }

        /// <summary>Where a point moving by the motion enters the box [min, max] (t from 0 to 1 of the motion), and the face
        /// it enters by; a point that starts inside is not stopped.</summary>
        static bool Sweep(Vector3 min, Vector3 max, Vector3 from, Vector3 motion, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            float tmin = 0f, tmax = 1f;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(motion[i]) < 1e-8f)
                {
                    if (from[i] <= min[i] || from[i] >= max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - from[i]) / motion[i], t2 = (max[i] - from[i]) / motion[i];
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 >= tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0) return false;
            t = tmin;
            normal[axis] = sign;
            return true;
        }

        /// <summary>One physics step: moves the rigidbodies, then raises OnTriggerEnter/Stay/Exit and
        /// OnCollisionEnter/Stay/Exit.</summary>
        internal static void Simulate()
        {
            // Unity steps physics by Time.fixedDeltaTime; this stub uses the frame's deltaTime,
            // while AddForce in Force or Acceleration mode still scales by fixedDeltaTime.
            MoveBodies(Time.deltaTime);
            var all = Colliders();
            var moves = all.Select(Moves).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(moves[i] || moves[j]) || a.gameObject == b.gameObject) continue;
                    if (!Overlaps(a, b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                }
            foreach (var p in now)
                Raise(p, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching.ToList())
                if (!now.Contains(p)) Raise(p, "Exit");
            touching.Clear();
            foreach (var p in now) touching.Add(p);
        }

        static void Raise((Collider, Collider) pair, string phase)
        {
            Collider a = pair.Item1, b = pair.Item2;
            if (a.destroyed || b.destroyed) return;
            // A collider that an earlier message of this step switched off (a pickup hidden on the first touch) gets no more.
            if (phase != "Exit" && (!a.Live || !b.Live)) return;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + phase, b);
                Send(b, "OnTrigger" + phase, a);
            }
            else
            {
                Send(a, "OnCollision" + phase, new Collision { other = b });
                Send(b, "OnCollision" + phase, new Collision { other = a });
            }
        }

        static void Send(Collider self, string message, object arg)
        {
            if (self.destroyed || self.gameObject == null) return;
            Engine.Message(self.gameObject, message, arg);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.Message(rb.gameObject, message, arg);
        }

        internal static void ResetWorld() { touching.Clear(); }
    }
}
