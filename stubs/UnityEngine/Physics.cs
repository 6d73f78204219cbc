// Part of the stand-in for the Unity engine: colliders, trigger events, sphere/capsule queries, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal int gen;   // bumped when the collider leaves the world, so contacts restart
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled && !value) gen++; m_Enabled = value; }
        }
        // World-space shape as a sphere (centre, radius); the base collider is a point.
        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        internal virtual float WorldRadius { get { return 0f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask m) { return m.m_Mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { m_Mask = v }; }
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~4;

        struct Pair { public Collider a, b; }
        static Dictionary<(int, int, int, int), Pair> contacts = new Dictionary<(int, int, int, int), Pair>();

        internal static void Reset() { contacts = new Dictionary<(int, int, int, int), Pair>(); }

        static List<Collider> LiveColliders()
        {
            var l = new List<Collider>();
            foreach (GameObject g in Engine.SceneList)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (c is Collider && ((Collider)c).enabled && !c.destroyed) l.Add((Collider)c);
            }
            return l;
        }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.isPrefab; }

        static bool Related(Transform a, Transform b) { return a.IsChildOf(b) || b.IsChildOf(a); }

        static (int, int, int, int) Key(Collider a, Collider b) { return (a.id, a.gen, b.id, b.gen); }

        // Every frame: pairs of overlapping live colliders (not on the same object or on one's ancestor)
        // get OnTriggerEnter when they start to overlap and OnTriggerExit when they stop.
        internal static void Step()
        {
            List<Collider> cols = LiveColliders();
            int n = cols.Count;
            var centers = new Vector3[n];
            var radii = new float[n];
            for (int i = 0; i < n; i++) { centers[i] = cols[i].WorldCenter; radii[i] = cols[i].WorldRadius; }
            var now = new Dictionary<(int, int, int, int), Pair>();
            var entered = new List<Pair>();
            // Sweep and prune along x, then pairs in a fixed order (by collider id).
            var order = new int[n];
            for (int i = 0; i < n; i++) order[i] = i;
            Array.Sort(order, (p, q) => (centers[p].x - radii[p]).CompareTo(centers[q].x - radii[q]));
            var found = new List<Pair>();
            for (int oi = 0; oi < n; oi++)
            {
                int i = order[oi];
                float maxX = centers[i].x + radii[i];
                for (int oj = oi + 1; oj < n; oj++)
                {
                    int j = order[oj];
                    if (centers[j].x - radii[j] > maxX) break;
                    float r = radii[i] + radii[j];
                    if ((centers[i] - centers[j]).sqrMagnitude > r * r) continue;
                    Collider a = cols[i], b = cols[j];
                    if (a.id > b.id) { Collider t = a; a = b; b = t; }
                    if (Related(a.transform, b.transform)) continue;
                    // isTrigger is never checked and no Rigidbody is needed, so every overlapping
                    // pair is reported; Unity sends trigger messages only when one collider is a
                    // trigger and a rigidbody is involved.
                    found.Add(new Pair { a = a, b = b });
                }
            }
            found.Sort((p, q) => p.a.id != q.a.id ? p.a.id.CompareTo(q.a.id) : p.b.id.CompareTo(q.b.id));
            foreach (Pair p in found)
            {
                var k = Key(p.a, p.b);
                now[k] = p;
                if (!contacts.ContainsKey(k)) entered.Add(p);
            }
            var old = contacts;
            contacts = now;
            foreach (var kv in old)
            {
                if (now.ContainsKey(kv.Key)) continue;
                Pair p = kv.Value;
                if (Live(p.a) && Live(p.b) && Key(p.a, p.b) == kv.Key)
                {
                    Engine.SendTrigger(p.a.gameObject, false, p.b);
                    Engine.SendTrigger(p.b.gameObject, false, p.a);
                }
            }
            foreach (Pair p in entered)
            {
                if (!Live(p.a) || !Live(p.b)) continue;
                Engine.SendTrigger(p.a.gameObject, true, p.b);
                Engine.SendTrigger(p.b.gameObject, true, p.a);
            }
        }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            int count = 0;
            foreach (Collider c in LiveColliders())
            {
                if (count >= results.Length) break;
                if (!InMask(c, layerMask)) continue;
                float r = radius + c.WorldRadius;
                if ((c.WorldCenter - position).sqrMagnitude <= r * r) results[count++] = c;
            }
            return count;
        }

        static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        // Distance a capsule (segment p1-p2, radius) travels along dir before touching c; -1 if it does not
        // within maxDistance or if it overlaps c at the start (as Unity's casts skip those).
        static float Sweep(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float maxDistance, Collider c, out Vector3 contact)
        {
            Vector3 cc = c.WorldCenter;
            float R = radius + c.WorldRadius;
            contact = Vector3.zero;
            float t = 0f;
            for (int i = 0; i < 200; i++)
            {
                Vector3 moved = cc - dir * t;
                Vector3 q = ClosestOnSegment(moved, p1, p2);
                float d = (moved - q).magnitude - R;
                if (d <= 1e-4f)
                {
                    if (i == 0) return -1f;
                    Vector3 at = q + dir * t;
                    Vector3 n = (at - cc).normalized;
                    contact = cc + n * c.WorldRadius;
                    return t;
                }
                t += d;
                if (t > maxDistance) return -1f;
            }
            return -1f;
        }

        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 dir = direction.normalized;
            int count = 0;
            foreach (Collider c in LiveColliders())
            {
                if (count >= results.Length) break;
                if (!InMask(c, layerMask)) continue;
                Vector3 contact;
                float t = Sweep(origin, origin, radius, dir, maxDistance, c, out contact);
                if (t < 0f) continue;
                results[count++] = new RaycastHit { collider = c, distance = t, point = contact, normal = (origin + dir * t - c.WorldCenter).normalized };
            }
            return count;
        }

        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 dir = direction.normalized;
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (Collider c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                Vector3 contact;
                float t = Sweep(point1, point2, radius, dir, maxDistance, c, out contact);
                if (t < 0f || (any && t >= hitInfo.distance)) continue;
                any = true;
                hitInfo = new RaycastHit { collider = c, distance = t, point = contact, normal = (contact - c.WorldCenter).normalized };
            }
            return any;
        }
    }
}
