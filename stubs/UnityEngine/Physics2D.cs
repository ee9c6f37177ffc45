// Stand-in for the Unity engine: simple 2D physics (colliders as transformed boxes, rigidbody integration, triggers/collisions, raycasts, layers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is a box: its four corners come from size and offset through TransformPoint
    /// and are put in counter-clockwise order. Physics2DWorld.Step moves the rigidbodies, then
    /// tests collider pairs with separating axes. It compares the result with the previous step's
    /// contacts to choose Enter, Stay or Exit messages. Raycasts clip the ray against each box
    /// edge, and layer masks test one bit per layer.
    /// </summary>
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    // Layer table (names the game uses; Unity's built-in ones kept at their numbers):
    // 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI, 8 Ship, 9 Shild, 10 WeaponSlot (weapon slots, picked
    // by EditorMode with 1 << 10), 11 Missile, 12 Bullet, 13 Stone. Collision matrix: layer 10 makes contacts only with 11
    // (a drone docks at its slot; raycasts still hit it); all other layers collide (Physics2D.IgnoreLayerCollision changes it).
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ship", "Shild", "WeaponSlot", "Missile", "Bullet", "Stone" };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string name) { int i = Array.IndexOf(s_Names, name); return string.IsNullOrEmpty(name) ? -1 : i; }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : ""; }
        public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(true); } }
        internal Vector2[] Polygon()
        {
            Vector2 h = size / 2f;
            Vector2[] p = { transform.TransformPoint(offset + new Vector2(-h.x, -h.y)), transform.TransformPoint(offset + new Vector2(h.x, -h.y)),
                transform.TransformPoint(offset + new Vector2(h.x, h.y)), transform.TransformPoint(offset + new Vector2(-h.x, h.y)) };
            float area = 0f;
            for (int i = 0; i < 4; i++) area += p[i].x * p[(i + 1) % 4].y - p[(i + 1) % 4].x * p[i].y;
            if (area < 0f) Array.Reverse(p);
            return p;
        }
    }

    public class BoxCollider2D : Collider2D { }
    /// <summary>
    /// The circle is kept as a square box with sides of twice the radius, so overlaps, raycasts and
    /// contacts use its corners; Unity tests a true circle.
    /// </summary>
    public class CircleCollider2D : Collider2D { public float radius { get { return size.x / 2f; } set { size = new Vector2(value * 2f, value * 2f); } } }

    public class Rigidbody2D : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f, gravityScale = 1f;
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); } }
        public float inertia
        {
            get
            {
                Collider2D c = GetComponentInChildren<Collider2D>(true);
                Vector2 s = c != null ? Vector2.Scale(c.size, c.transform.lossyScale) : Vector2.one;
                return mass * (s.x * s.x + s.y * s.y) / 12f;
            }
        }
        bool Dynamic { get { return bodyType == RigidbodyType2D.Dynamic; } }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // The velocity changes at once here; Unity stores the force and applies it at the next
            // physics step, so velocity read straight after AddForce is still unchanged there.
            if (Dynamic && mass > 0f) velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            float i = inertia;
            if (Dynamic && i > 0f) angularVelocity += torque / i * Mathf.Rad2Deg * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        internal void Integrate(float dt)
        {
            // No gravity is applied, because gravityScale is never read; Unity adds
            // Physics2D.gravity times gravityScale to dynamic bodies on each step.
            if (bodyType == RigidbodyType2D.Static) return;
            if (Dynamic)
            {
                velocity *= 1f / (1f + dt * drag);
                angularVelocity *= 1f / (1f + dt * angularDrag);
            }
            if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0f) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly int[] s_Ignore = new int[32];
        static Physics2D() { for (int l = 0; l < 32; l++) IgnoreLayerCollision(10, l, l != 11); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { s_Ignore[a] |= 1 << b; s_Ignore[b] |= 1 << a; }
            else { s_Ignore[a] &= ~(1 << b); s_Ignore[b] &= ~(1 << a); }
        }
        public static bool GetIgnoreLayerCollision(int a, int b) { return (s_Ignore[a] & (1 << b)) != 0; }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault(); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Physics2DWorld.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger && !queriesHitTriggers) continue;
                if (Physics2DWorld.RayHit(c.Polygon(), origin, d, distance, out float t, out Vector2 n))
                    hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Physics2DWorld.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (!c.isTrigger || queriesHitTriggers)
                && Physics2DWorld.CircleHit(c.Polygon(), point, radius)).ToArray();
        }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) { return OverlapCircleAll(point, radius, layerMask).FirstOrDefault(); }
    }

    // The fixed step: integrates the rigidbodies, then sends Enter/Stay/Exit for pairs of overlapping colliders (at least
    // one with a Rigidbody2D, not both on the same one; triggers if either is a trigger, collisions need a Dynamic body).
    // As in Unity, these messages also reach disabled scripts on active objects, and go to the collider's object and its
    // rigidbody's object. Overlapping bodies are not separated; Push only stops them closing in.
    internal static class Physics2DWorld
    {
        static Dictionary<(Collider2D, Collider2D), bool> s_Contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> r = new List<Collider2D>();
            foreach (Component c in EngineLoop.Snapshot()) if (c is Collider2D col && col.enabled && col.gameObject.activeInHierarchy) r.Add(col);
            return r;
        }
        internal static void Step(float dt)
        {
            List<Component> all = EngineLoop.Snapshot();
            foreach (Component c in all) if (c is Rigidbody2D rb && !rb.m_Destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt);
            List<Collider2D> cols = Colliders();
            Dictionary<Collider2D, Vector2[]> poly = cols.ToDictionary(c => c, c => c.Polygon());
            Dictionary<Collider2D, Rigidbody2D> body = cols.ToDictionary(c => c, c => c.attachedRigidbody);
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = body[a], rb = body[b];
                    if (ra == null && rb == null || ra != null && ra == rb || Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(ra != null && ra.bodyType == RigidbodyType2D.Dynamic) && !(rb != null && rb.bodyType == RigidbodyType2D.Dynamic)) continue;
                    if (Overlap(poly[a], poly[b])) now[(a, b)] = trigger;
                }
            Dictionary<(Collider2D, Collider2D), bool> old = s_Contacts;
            s_Contacts = now;
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> p in now)
                Dispatch(p.Key.Item1, p.Key.Item2, p.Value, old.ContainsKey(p.Key) || old.ContainsKey((p.Key.Item2, p.Key.Item1)) ? "Stay" : "Enter");
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> p in old)
                if (!now.ContainsKey(p.Key) && !now.ContainsKey((p.Key.Item2, p.Key.Item1))) Dispatch(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> p in now)
                if (!p.Value)
                {
                    Collider2D a = p.Key.Item1, b = p.Key.Item2;
                    if (body[a] == null) Block(body[b], poly[a], poly[b]);
                    else if (body[b] == null) Block(body[a], poly[b], poly[a]);
                    else Push(body[a], body[b]);
                }
        }
        // A collider with no body is static: a dynamic body in it is moved out along the shallowest axis and stops going in.
        static void Block(Rigidbody2D body, Vector2[] wall, Vector2[] shape)
        {
            if (body.bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 n = Vector2.zero;
            float depth = float.MaxValue;
            foreach (Vector2[] poly in new[] { wall, shape })
                for (int i = 0; i < poly.Length; i++)
                {
                    Vector2 e = poly[(i + 1) % poly.Length] - poly[i], axis = new Vector2(e.y, -e.x).normalized;
                    (float wmin, float wmax) = Span(wall, axis);
                    (float smin, float smax) = Span(shape, axis);
                    float d = Math.Min(wmax - smin, smax - wmin);
                    if (d < depth) { depth = d; n = axis; }
                }
            if (Vector2.Dot(shape.Aggregate(Vector2.zero, (c, v) => c + v) - wall.Aggregate(Vector2.zero, (c, v) => c + v), n) < 0f) n = -n;
            body.position += n * depth;
            float into = Vector2.Dot(body.velocity, n);
            if (into < 0f) body.velocity -= n * into;
        }
        // The only response: two dynamic bodies closing in on each other stop closing along the line of their centres, momentum
        // kept (a ship pushes a stone).
        static void Push(Rigidbody2D a, Rigidbody2D b)
        {
            if (a == null || b == null || a.bodyType != RigidbodyType2D.Dynamic || b.bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 n = (b.position - a.position).normalized;
            float closing = Vector2.Dot(a.velocity - b.velocity, n);
            if (closing <= 0f) return;
            float j = closing / (1f / a.mass + 1f / b.mass);
            a.velocity -= n * (j / a.mass);
            b.velocity += n * (j / b.mass);
        }
        static void Dispatch(Collider2D a, Collider2D b, bool trigger, string kind)
        {
            if (trigger) { SendTo(a, "OnTrigger" + kind + "2D", b); SendTo(b, "OnTrigger" + kind + "2D", a); }
            else { SendTo(a, "OnCollision" + kind + "2D", Make(a, b)); SendTo(b, "OnCollision" + kind + "2D", Make(b, a)); }
        }
        static Collision2D Make(Collider2D self, Collider2D other)
        {
            Rigidbody2D rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector2 rel = (ro != null ? ro.velocity : Vector2.zero) - (rs != null ? rs.velocity : Vector2.zero);
            return new Collision2D { collider = other, otherCollider = self, relativeVelocity = rel };
        }
        static void SendTo(Collider2D self, string message, object arg)
        {
            if (self.m_Destroyed) return;
            Rigidbody2D rb = self.attachedRigidbody;
            foreach (GameObject g in rb != null && rb.gameObject != self.gameObject ? new[] { self.gameObject, rb.gameObject } : new[] { self.gameObject })
                if (g.Live && g.activeInHierarchy)
                    foreach (Component c in g.m_Components.ToArray()) if (c.m_Awoken && !c.m_Destroyed) EngineLoop.Send(c, message, arg);
        }

        internal static bool Overlap(Vector2[] p, Vector2[] q) { return !Separated(p, q) && !Separated(q, p); }
        static bool Separated(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 e = p[(i + 1) % p.Length] - p[i], n = new Vector2(e.y, -e.x);
                (float pmin, float pmax) = Span(p, n);
                (float qmin, float qmax) = Span(q, n);
                if (pmax < qmin || qmax < pmin) return true;
            }
            return false;
        }
        // The polygon's extent along n.
        static (float, float) Span(Vector2[] p, Vector2 n)
        {
            float min = float.MaxValue, max = float.MinValue;
            foreach (Vector2 v in p) { float d = Vector2.Dot(n, v); min = Math.Min(min, d); max = Math.Max(max, d); }
            return (min, max);
        }
        internal static bool RayHit(Vector2[] p, Vector2 o, Vector2 d, float maxDist, out float tHit, out Vector2 normal)
        {
            float tE = 0f, tL = maxDist;
            normal = -d;
            tHit = 0f;
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 e = p[(i + 1) % p.Length] - p[i], n = new Vector2(e.y, -e.x).normalized;
                float a = Vector2.Dot(n, o - p[i]), b = Vector2.Dot(n, d);
                if (b == 0f) { if (a > 0f) return false; }
                else if (b < 0f) { if (-a / b > tE) { tE = -a / b; normal = n; } }
                else tL = Math.Min(tL, -a / b);
                if (tE > tL) return false;
            }
            tHit = tE;
            return true;
        }
        internal static bool CircleHit(Vector2[] p, Vector2 c, float r)
        {
            if (RayHit(p, c, Vector2.zero, 0f, out _, out _)) return true;
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 a = p[i], e = p[(i + 1) % p.Length] - a;
                float t = e.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(c - a, e) / e.sqrMagnitude) : 0f;
                if ((a + e * t - c).sqrMagnitude <= r * r) return true;
            }
            return false;
        }
    }
}
