// Stand-in for Unity's 2D physics (UnityEngine): colliders with real overlap tests, Rigidbody2D velocity,
// Physics2D queries and the trigger messages computed each frame. 3D colliders only keep their size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 center { get { return offset; } set { offset = value; } }
        public Rigidbody2D attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody2D r = t.gameObject.GetComponentNoFill<Rigidbody2D>(); if (r != null) return r; } return null; }
        }
        /// <summary>The outline in world space (a closed polygon, an open chain for an edge); null for a circle.</summary>
        internal virtual Vector2[] WorldShape() { return null; }
        internal virtual bool IsChain { get { return false; } }
        internal Vector2 World(Vector2 local) { return transform.TransformPoint(local + offset); }
        public virtual bool OverlapPoint(Vector2 p) { Vector2[] s = WorldShape(); return s != null && !IsChain && Geometry2D.Inside(s, p); }
        public Bounds bounds
        {
            get
            {
                Vector2[] s = WorldShape();
                if (s == null) { CircleCollider2D c = (CircleCollider2D)this; float r = c.WorldRadius; Vector2 m = c.WorldCenter; return new Bounds(m, new Vector3(2 * r, 2 * r, 0)); }
                Vector2 min = s[0], max = s[0];
                foreach (Vector2 v in s) { min = new Vector2(Math.Min(min.x, v.x), Math.Min(min.y, v.y)); max = new Vector2(Math.Max(max.x, v.x), Math.Max(max.y, v.y)); }
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }
    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2[] WorldShape()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { World(new Vector2(-x, -y)), World(new Vector2(x, -y)), World(new Vector2(x, y)), World(new Vector2(-x, y)) };
        }
    }
    public partial class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal Vector2 WorldCenter { get { return World(Vector2.zero); } }
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        public override bool OverlapPoint(Vector2 p) { return (p - WorldCenter).sqrMagnitude <= WorldRadius * WorldRadius; }
    }
    public partial class PolygonCollider2D : Collider2D
    {
        Vector2[][] m_Paths = { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
        public Vector2[] points { get { return (Vector2[])m_Paths[0].Clone(); } set { m_Paths = new[] { (Vector2[])value.Clone() }; } }
        public int pathCount { get { return m_Paths.Length; } set { Array.Resize(ref m_Paths, value); for (int i = 0; i < value; i++) if (m_Paths[i] == null) m_Paths[i] = new Vector2[0]; } }
        public Vector2[] GetPath(int i) { return (Vector2[])m_Paths[i].Clone(); }
        public void SetPath(int i, Vector2[] path) { m_Paths[i] = (Vector2[])path.Clone(); }
        /// <summary>
        /// Only the first path is used as the outline, so further paths set through pathCount and
        /// SetPath never collide or get hit here, unlike Unity, which uses every path.
        /// </summary>
        internal override Vector2[] WorldShape() { return Array.ConvertAll(m_Paths[0], World); }
    }
    public partial class EdgeCollider2D : Collider2D
    {
        Vector2[] m_Points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public Vector2[] points { get { return (Vector2[])m_Points.Clone(); } set { m_Points = (Vector2[])value.Clone(); } }
        internal override bool IsChain { get { return true; } }
        internal override Vector2[] WorldShape() { return Array.ConvertAll(m_Points, World); }
    }

    public partial class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity, drag or mass acts in this stub, so velocity changes only when code sets it,
        /// whereas Unity pulls a non-kinematic body down by gravity each physics step.
        /// </summary>
        public Vector2 velocity;
        public bool isKinematic;
        public Vector2 position { get { return transform.position; } }
    }

    public partial class Collider : Component { public bool enabled = true; public bool isTrigger; }
    public partial class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance, fraction;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        static readonly HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> All()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.AllActiveObjects())
                foreach (Component c in go.m_Components)
                    if (c is Collider2D && ((Collider2D)c).enabled && !c.m_Destroyed) list.Add((Collider2D)c);
            return list;
        }
        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        public static Collider2D OverlapPoint(Vector2 p) { Collider2D[] all = OverlapPointAll(p); return all.Length > 0 ? all[0] : null; }
        public static Collider2D[] OverlapPointAll(Vector2 p) { return OverlapPointAll(p, DefaultRaycastLayers); }
        public static Collider2D[] OverlapPointAll(Vector2 p, int layerMask)
        {
            List<Collider2D> hits = All().FindAll(c => InMask(c, layerMask) && c.OverlapPoint(p));
            hits.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return hits.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            // An infinite distance is cut to 10000 units here, so nothing beyond that is hit,
            // while Unity casts without this limit.
            if (float.IsInfinity(distance)) distance = 1e4f;
            Vector2 end = origin + direction * distance;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in All())
            {
                if (!InMask(c, layerMask)) continue;
                float t = Geometry2D.SegmentEntry(c, origin, end);
                if (t < 0) continue;
                // The normal is left zero in every hit of this stub, while Unity fills in the
                // surface normal at the hit point.
                hits.Add(new RaycastHit2D { collider = c, distance = t * distance, fraction = t, point = origin + direction * (t * distance) });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        /// <summary>One physics step: bodies move by their velocity, then trigger contacts are sent.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> all = All();
            foreach (Collider2D c in all)
            {
                Rigidbody2D r = c.gameObject.GetComponentNoFill<Rigidbody2D>();
                // Each body is moved once, tested against the first enabled collider on its own
                // object only, while in Unity a body collides with all colliders attached to it,
                // including those on child objects.
                if (r == null || r.velocity == Vector2.zero || dt == 0 || c != FirstCollider(c.gameObject)) continue;
                Move(r, c, all, r.velocity * dt);
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D>();
            Dictionary<Collider2D, Bounds> box = new Dictionary<Collider2D, Bounds>();
            foreach (Collider2D c in all) { bodies[c] = c.attachedRigidbody; box[c] = c.bounds; }
            for (int i = 0; i < all.Count; i++)
            {
                Collider2D a = all[i];
                if (bodies[a] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider2D b = all[j];
                    if (i == j || !(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || bodies[b] == bodies[a]) continue;
                    if (bodies[b] != null && j < i) continue;
                    if (!Touch(box[a], box[b]) || !Geometry2D.Overlap(a, b)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            // Only trigger messages are sent here, so solid bodies that meet are just stopped by
            // Move and get no OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D, which
            // Unity sends.
            foreach ((Collider2D, Collider2D) p in now)
                Contact(p, s_Touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach ((Collider2D, Collider2D) p in new List<(Collider2D, Collider2D)>(s_Touching))
                if (!now.Contains(p) && p.Item1 != null && p.Item2 != null) Contact(p, "OnTriggerExit2D");
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }
        static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }
        static Collider2D FirstCollider(GameObject go) { foreach (Component c in go.m_Components) if (c is Collider2D && ((Collider2D)c).enabled) return (Collider2D)c; return null; }
        // a solid body stops where it would enter a solid collider of another body or of the scene
        static void Move(Rigidbody2D r, Collider2D self, List<Collider2D> all, Vector2 step)
        {
            Transform t = r.transform;
            Vector3 start = t.position;
            foreach (Vector2 s in new[] { step, new Vector2(step.x, 0), new Vector2(0, step.y) })
            {
                t.position = start + (Vector3)s;
                if (self.isTrigger || r.isKinematic || !all.Exists(o => !o.isTrigger && o.attachedRigidbody != r && o.gameObject != self.gameObject && Geometry2D.Overlap(self, o)))
                    return;
            }
            t.position = start;
        }
        static void Contact((Collider2D, Collider2D) p, string message)
        {
            Send(p.Item1, p.Item2, message);
            Send(p.Item2, p.Item1, message);
        }
        static void Send(Collider2D self, Collider2D other, string message)
        {
            if (self.m_Destroyed || !self.gameObject.activeInHierarchy) return;
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
        internal static void Reset() { s_Touching.Clear(); }
    }

    static class Geometry2D
    {
        internal static bool Inside(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }
        static IEnumerable<(Vector2, Vector2)> Edges(Vector2[] s, bool chain)
        {
            for (int i = 0; i + 1 < s.Length; i++) yield return (s[i], s[i + 1]);
            if (!chain && s.Length > 2) yield return (s[s.Length - 1], s[0]);
        }
        // where segment p-q first meets segment a-b, as a fraction of p-q; -1 when it does not
        static float Cross(Vector2 p, Vector2 q, Vector2 a, Vector2 b)
        {
            Vector2 r = q - p, s = b - a;
            float d = r.x * s.y - r.y * s.x;
            if (Math.Abs(d) < 1e-9f) return -1;
            float t = ((a.x - p.x) * s.y - (a.y - p.y) * s.x) / d, u = ((a.x - p.x) * r.y - (a.y - p.y) * r.x) / d;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
        }
        static float SegmentCircle(Vector2 p, Vector2 q, Vector2 c, float r)
        {
            Vector2 d = q - p, f = p - c;
            float a = Vector2.Dot(d, d), b = 2 * Vector2.Dot(f, d), k = Vector2.Dot(f, f) - r * r;
            if (k <= 0) return 0;
            float disc = b * b - 4 * a * k;
            if (disc < 0 || a == 0) return -1;
            float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
            return t >= 0 && t <= 1 ? t : -1;
        }
        internal static float SegmentEntry(Collider2D c, Vector2 p, Vector2 q)
        {
            Vector2[] s = c.WorldShape();
            if (s == null) { CircleCollider2D cc = (CircleCollider2D)c; return SegmentCircle(p, q, cc.WorldCenter, cc.WorldRadius); }
            if (!c.IsChain && Inside(s, p)) return 0;
            float best = -1;
            foreach ((Vector2, Vector2) e in Edges(s, c.IsChain))
            {
                float t = Cross(p, q, e.Item1, e.Item2);
                if (t >= 0 && (best < 0 || t < best)) best = t;
            }
            return best;
        }
        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2[] sa = a.WorldShape(), sb = b.WorldShape();
            if (sa == null && sb == null)
            {
                CircleCollider2D ca = (CircleCollider2D)a, cb = (CircleCollider2D)b;
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.WorldCenter - cb.WorldCenter).sqrMagnitude <= r * r;
            }
            if (sa == null) return Overlap(b, a);
            if (sb == null)
            {
                CircleCollider2D cb = (CircleCollider2D)b;
                if (!a.IsChain && Inside(sa, cb.WorldCenter)) return true;
                foreach ((Vector2, Vector2) e in Edges(sa, a.IsChain)) if (SegmentCircle(e.Item1, e.Item2, cb.WorldCenter, cb.WorldRadius) >= 0) return true;
                return false;
            }
            if (!b.IsChain && sa.Length > 0 && Inside(sb, sa[0])) return true;
            if (!a.IsChain && sb.Length > 0 && Inside(sa, sb[0])) return true;
            foreach ((Vector2, Vector2) e in Edges(sa, a.IsChain))
                foreach ((Vector2, Vector2) f in Edges(sb, b.IsChain))
                    if (Cross(e.Item1, e.Item2, f.Item1, f.Item2) >= 0) return true;
            return false;
        }
    }
}
