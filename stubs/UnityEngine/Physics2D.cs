// Stand-in for the Unity engine: 2D colliders, Rigidbody2D and the trigger messages (boxes from world position and size).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>World-space box around the shape.</summary>
        public Bounds bounds
        {
            // Rotation is not applied in this stub: the box keeps its scaled local size along the
            // world axes, while Unity's bounds is the axis-aligned box around the rotated shape.
            get
            {
                var s = transform.lossyScale;
                var e = LocalExtents();
                var c = transform.TransformPoint(offset + LocalCenter());
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(Math.Abs(e.x * s.x) * 2, Math.Abs(e.y * s.y) * 2, 0));
            }
        }
        internal virtual Vector2 LocalCenter() => Vector2.zero;
        internal virtual Vector2 LocalExtents() => Vector2.zero;
        public virtual bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalExtents() => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalExtents() => new Vector2(radius, radius);
        public override bool OverlapPoint(Vector2 point)
        {
            var c = transform.TransformPoint(offset);
            float r = radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
            return ((Vector2)c - point).sqrMagnitude <= r * r;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] Vector2[][] paths = { new[] { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) } };

        public Vector2[] points { get => paths[0]; set => paths[0] = value ?? new Vector2[0]; }
        public int pathCount
        {
            get => paths.Length;
            set { var n = new Vector2[Math.Max(0, value)][]; for (int i = 0; i < n.Length; i++) n[i] = i < paths.Length ? paths[i] : new Vector2[0]; paths = n; }
        }
        public Vector2[] GetPath(int index) => paths[index];
        public void SetPath(int index, Vector2[] points) { if (index >= paths.Length) pathCount = index + 1; paths[index] = points; }
        public int GetTotalPointCount() { int n = 0; foreach (var p in paths) n += p.Length; return n; }

        internal override Vector2 LocalCenter() { var (mn, mx) = MinMax(); return (mn + mx) * 0.5f; }
        internal override Vector2 LocalExtents() { var (mn, mx) = MinMax(); return (mx - mn) * 0.5f; }
        (Vector2, Vector2) MinMax()
        {
            var mn = new Vector2(float.MaxValue, float.MaxValue); var mx = -mn;
            foreach (var p in paths) foreach (var v in p) { mn = Vector2.Min(mn, v); mx = Vector2.Max(mx, v); }
            return mn.x > mx.x ? (Vector2.zero, Vector2.zero) : (mn, mx);
        }

        /// <summary>Point-in-polygon (even-odd over all paths) in world space.</summary>
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 lp = transform.InverseTransformPoint(point);
            lp -= offset;
            bool inside = false;
            foreach (var p in paths)
                for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
                    if ((p[i].y > lp.y) != (p[j].y > lp.y) && lp.x < (p[j].x - p[i].x) * (lp.y - p[i].y) / (p[j].y - p[i].y) + p[i].x)
                        inside = !inside;
            return inside;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public bool freezeRotation;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// MovePosition sets the position at once in this stub; Unity moves the body during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / Math.Max(mass, 1e-4f) * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var c in Active()) if (c.OverlapPoint(point)) return c;
            return null;
        }

        static List<Collider2D> Active()
        {
            var l = new List<Collider2D>();
            foreach (var go in World.Objects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider2D col && col.enabledFlag && !col.destroyed) l.Add(col);
            return l;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        /// <summary>Sends OnTriggerEnter2D/OnTriggerExit2D to both objects when a pair (one a trigger) starts/stops overlapping.</summary>
        internal static void CheckTriggers()
        {
            // Unlike Unity, pairs are tested only by their world boxes, neither object needs a
            // Rigidbody2D, OnTriggerStay2D is never sent and pairs with no trigger get no
            // collision messages.
            var cols = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var boxes = new Bounds[cols.Count];
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].bounds;
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && cols[i].go != cols[j].go && Overlap(boxes[i], boxes[j]))
                        now.Add((cols[i], cols[j]));
            foreach (var p in now)
                if (!touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))) Send(p, "OnTriggerEnter2D");
            foreach (var p in new List<(Collider2D, Collider2D)>(touching))
                if (!now.Contains(p)) Send(p, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) p, string message)
        {
            Tell(p.a, p.b, message);
            Tell(p.b, p.a, message);
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || self.go == null) return;
            foreach (var c in self.go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Lifecycle.CallMessage(mb, message, other);
        }
    }
}
