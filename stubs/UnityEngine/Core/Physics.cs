// Stand-in for Unity's 3D physics as the game uses it: Ray, RaycastHit, Physics.Raycast against BoxColliders (oriented boxes) and trigger enter/exit between overlapping colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get => _direction; set => _direction = value.normalized; }
        public override string ToString() => $"Origin: {origin}, Dir: {_direction}";
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
        public Bounds bounds
        {
            get
            {
                GetWorldBox(out Vector3 min, out Vector3 max);
                return new Bounds((min + max) / 2, max - min);
            }
        }

        /// <summary>
        /// Only BoxCollider supplies a box. Any other Collider here is never hit by Raycast, takes
        /// no part in trigger checks, and reports a zero-size bounds at its position.
        /// </summary>
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size) { center = size = Vector3.zero; return false; }

        // World-space axis-aligned box around the collider (its 8 corners transformed).
        internal bool GetWorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            if (!LocalBox(out Vector3 c, out Vector3 s)) return false;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3(c.x + s.x * ((i & 1) == 0 ? -0.5f : 0.5f), c.y + s.y * ((i & 2) == 0 ? -0.5f : 0.5f), c.z + s.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                Vector3 w = transform.TransformPoint(corner);
                min = Vector3.Min(min, w);
                max = Vector3.Max(max, w);
            }
            return true;
        }

        // Distance along the ray to the box (in the box's local frame, so rotation and scale count); null when missed.
        internal float? Intersect(Vector3 origin, Vector3 dir)
        {
            if (!LocalBox(out Vector3 c, out Vector3 s)) return null;
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + dir) - o;
            // tmin starts at 0, so a ray whose origin lies inside a box hits it at distance 0.
            // Unity's Raycast does not detect colliders that contain the ray origin.
            float tmin = 0f, tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - Math.Abs(s[i]) / 2, hi = c[i] + Math.Abs(s[i]) / 2;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) return null;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return null;
            }
            return tmin;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider col in LiveColliders())
            {
                if ((layerMask & (1 << col.gameObject.layer)) == 0 || (col.isTrigger && !queriesHitTriggers)) continue;
                float? t = col.Intersect(origin, dir);
                if (t == null || t.Value > maxDistance || (found && t.Value >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { collider = col, distance = t.Value, point = origin + dir * t.Value };
            }
            return found;
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in EngineHost.AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components)
                        if (c is Collider col && col.enabled && !col._destroyed) list.Add(col);
            return list;
        }

        // ---- triggers ----
        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void ResetTriggers() => s_touching = new HashSet<(Collider, Collider)>();

        internal static void CheckTriggers()
        {
            List<Collider> cols = LiveColliders();
            var boxes = new (Vector3 min, Vector3 max, bool ok)[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                bool ok = cols[i].GetWorldBox(out Vector3 mn, out Vector3 mx);
                boxes[i] = (mn, mx, ok);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    // Pairs are tested by world axis-aligned boxes, so rotated boxes can touch
                    // sooner than in Unity. Neither collider needs a Rigidbody here, unlike Unity,
                    // which sends trigger messages only when one of them has one.
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (!boxes[i].ok || !boxes[j].ok || ReferenceEquals(cols[i].gameObject, cols[j].gameObject)) continue;
                    if (Overlap(boxes[i].min, boxes[i].max, boxes[j].min, boxes[j].max)) now.Add((cols[i], cols[j]));
                }
            HashSet<(Collider, Collider)> before = s_touching;
            s_touching = now;
            foreach (var p in now)
                if (!before.Contains(p) && !before.Contains((p.Item2, p.Item1)))
                {
                    EngineHost.SendTrigger(p.Item1.gameObject, true, p.Item2);
                    EngineHost.SendTrigger(p.Item2.gameObject, true, p.Item1);
                }
            foreach (var p in before)
            {
                if (now.Contains(p) || now.Contains((p.Item2, p.Item1))) continue;
                if (!Live(p.Item1) || !Live(p.Item2)) continue;
                EngineHost.SendTrigger(p.Item1.gameObject, false, p.Item2);
                EngineHost.SendTrigger(p.Item2.gameObject, false, p.Item1);
            }
        }

        static bool Live(Collider c) => !c._destroyed && c.enabled && c.gameObject.activeInHierarchy;

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
            amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
    }
}
