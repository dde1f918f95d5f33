// Stand-in for UnityEngine physics: colliders with bounds from their transform, rigidbodies as data, and ray/sphere casts against collider bounds.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    /// <summary>
    /// Keeps every constructed collider in a shared list and gives each one an axis-aligned box
    /// taken from its transform. Ray, sphere and overlap queries are answered by testing those
    /// boxes. Rigidbodies only hold their values and change them when called.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        public Collider() { all.Add(this); }
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        // A collider of no known shape covers its transform as a unit box.
        public virtual Bounds bounds => Box(Vector3.zero, Vector3.one);
        protected Bounds Box(Vector3 center, Vector3 size)
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
        public Vector3 ClosestPointOnBounds(Vector3 position) { var b = bounds; return Vector3.Min(Vector3.Max(position, b.min), b.max); }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.Hit(this, ray, 0, maxDistance, out hitInfo);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => Box(center, size);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds { get { var s = transform.lossyScale; var r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2); } }
    }
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// MovePosition and MoveRotation set the transform at once, whereas Unity moves the body
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// Velocity changes at once here, while Unity applies added force during the next physics
        /// step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += mode switch { ForceMode.Force => force / mass * dt, ForceMode.Acceleration => force * dt, ForceMode.Impulse => force / mass, _ => force };
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }
    public class ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly uint[] s_Ignore = new uint[32];
        public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if ((uint)layer1 > 31 || (uint)layer2 > 31) { Debug.LogError("Layer numbers must be between 0 and 31"); return; }
            if (ignore) { s_Ignore[layer1] |= 1u << layer2; s_Ignore[layer2] |= 1u << layer1; }
            else { s_Ignore[layer1] &= ~(1u << layer2); s_Ignore[layer2] &= ~(1u << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (s_Ignore[layer1] & (1u << layer2)) != 0;

        /// <summary>
        /// Every query tests the collider's world-space axis-aligned bounds, so a ray passing near
        /// a sphere's box corner still counts as a hit, unlike Unity, which tests the collider's
        /// true shape.
        /// </summary>
        internal static bool Hit(Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var b = c.bounds; if (radius > 0) b.Expand(radius * 2);
            if (!b.IntersectRay(ray, out var d) || d > maxDistance) return false;
            var p = ray.GetPoint(d); var n = Vector3.zero; float best = -1;
            for (int i = 0; i < 3; i++) { var e = b.extents[i]; if (e <= 0) continue; var f = Math.Abs(p[i] - b.center[i]) / e; if (f > best) { best = f; n = Vector3.zero; n[i] = Math.Sign(p[i] - b.center[i]); } }
            hit = new RaycastHit { point = p, normal = n, distance = d, collider = c };
            return true;
        }
        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            all.RemoveAll(c => c == null);
            var r = new List<RaycastHit>();
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var c in all.ToArray())
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger) && Hit(c, ray, radius, maxDistance, out var h)) r.Add(h);
            return r.ToArray();
        }
        static List<Collider> all => Collider.all;
        static bool First(RaycastHit[] hs, out RaycastHit hit)
        {
            hit = default; if (hs.Length == 0) return false;
            hit = hs[0]; foreach (var h in hs) if (h.distance < hit.distance) hit = h;
            return true;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(new Ray(origin, direction), 0, maxDistance, layerMask, q).Length > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => First(Cast(new Ray(origin, direction), 0, maxDistance, layerMask, q), out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(ray, 0, maxDistance, layerMask, q).Length > 0;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => First(Cast(ray, 0, maxDistance, layerMask, q), out hitInfo);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(ray, 0, maxDistance, layerMask, q);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(new Ray(origin, direction), 0, maxDistance, layerMask, q);
        // A sphere sweep is taken as a ray against bounds grown by the radius.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(new Ray(origin, direction), radius, maxDistance, layerMask, q);
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Cast(ray, radius, maxDistance, layerMask, q);
        /// <summary>
        /// The trigger argument and queriesHitTriggers are ignored here, so triggers are always
        /// returned, unlike Unity, which applies them to overlap queries.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            all.RemoveAll(c => c == null);
            return all.FindAll(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPointOnBounds(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }
    }
}
