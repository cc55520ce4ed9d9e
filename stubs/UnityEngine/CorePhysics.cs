// Stand-in for the Unity engine (UnityEngine): box colliders, line casts and trigger contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            // A collider without its own override has an empty box at its position here, unlike
            // Unity, which bounds the collider's actual shape.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal bool InWorld
        {
            get { return enabled && !_destroyed && !_gameObject._prefab && _gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world box holding the transformed local box: its half axes in world space summed
        // by absolute value give the extents.
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = t.TransformPoint(center);
                Vector3 ax = t.TransformPoint(center + new Vector3(size.x * 0.5f, 0f, 0f)) - c;
                Vector3 ay = t.TransformPoint(center + new Vector3(0f, size.y * 0.5f, 0f)) - c;
                Vector3 az = t.TransformPoint(center + new Vector3(0f, 0f, size.z * 0.5f)) - c;
                Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(c, e * 2f);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        // The nearest collider the segment enters, leaving out those whose bounds hold the start.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in EngineLoop.Colliders)
            {
                if (!c.InWorld)
                {
                    continue;
                }
                Bounds b = c.bounds;
                // Colliders are tested by their axis-aligned world bounds, so a rotated box is hit
                // where its enclosing box lies, unlike Unity, which tests the real shape.
                float t = b.Contains(start) ? -1f : Enter(start, end, b.min, b.max);
                if (t >= 0f && t < best)
                {
                    best = t;
                    hitInfo.point = start + (end - start) * t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test: the fraction 0..1 of the segment where it enters the box, or -1.
        private static float Enter(Vector3 start, Vector3 end, Vector3 lo, Vector3 hi)
        {
            float tEnter = 0f;
            float tExit = 1f;
            float[] s = { start.x, start.y, start.z };
            float[] d = { end.x - start.x, end.y - start.y, end.z - start.z };
            float[] min = { lo.x, lo.y, lo.z };
            float[] max = { hi.x, hi.y, hi.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (s[i] < min[i] || s[i] > max[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (min[i] - s[i]) / d[i];
                float t2 = (max[i] - s[i]) / d[i];
                tEnter = Math.Max(tEnter, Math.Min(t1, t2));
                tExit = Math.Min(tExit, Math.Max(t1, t2));
            }
            return tEnter <= tExit ? tEnter : -1f;
        }

        private static HashSet<(int, int)> _touching = new HashSet<(int, int)>();

        internal static void ResetContacts()
        {
            _touching.Clear();
        }

        // Once a frame: OnTriggerEnter to both objects of each trigger pair that began to overlap.
        internal static void CheckTriggers()
        {
            // Unlike Unity, no Rigidbody is required and only OnTriggerEnter is ever sent, never
            // OnTriggerStay or OnTriggerExit.
            List<Collider> live = EngineLoop.Colliders.FindAll(c => c.InWorld);
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider, Collider)> began = new List<(Collider, Collider)>();
            if (live.Exists(c => c.isTrigger))
            {
                List<Bounds> boxes = live.ConvertAll(c => c.bounds);
                for (int i = 0; i < live.Count; i++)
                {
                    for (int j = i + 1; j < live.Count; j++)
                    {
                        Collider a = live[i];
                        Collider b = live[j];
                        if ((a.isTrigger || b.isTrigger) && (object)a._gameObject != b._gameObject && boxes[i].Intersects(boxes[j]))
                        {
                            (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                            now.Add(key);
                            if (!_touching.Contains(key))
                            {
                                began.Add((a, b));
                            }
                        }
                    }
                }
            }
            _touching = now;
            foreach ((Collider a, Collider b) in began)
            {
                EngineLoop.SendToObject(a._gameObject, "OnTriggerEnter", b);
                EngineLoop.SendToObject(b._gameObject, "OnTriggerEnter", a);
            }
        }
    }
}
