// Stand-in for the Unity engine: Physics2D (circle overlaps, Rigidbody2D motion, trigger messages between 2D colliders).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Overlapping pairs (at least one a trigger) seen in the last simulated frame.
        private static List<Pair> touching = new List<Pair>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (Collider2D c in Query(layerMask))
            {
                if (c.WorldShape().OverlapsCircle(point, radius))
                {
                    return c;
                }
            }
            return null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in Query(layerMask))
            {
                if (c.WorldShape().OverlapsCircle(point, radius))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        // The collider containing the point (x, y) that is nearest in front of the given z (the mouse's pick).
        internal static Collider2D TopAtPoint(Vector3 origin, int layerMask)
        {
            Collider2D best = null;
            float bestZ = float.PositiveInfinity;
            foreach (Collider2D c in Query(layerMask))
            {
                float z = c.transform.position.z;
                if (z >= origin.z && z < bestZ && c.WorldShape().OverlapsCircle(new Vector2(origin.x, origin.y), 0f))
                {
                    best = c;
                    bestZ = z;
                }
            }
            return best;
        }

        private static IEnumerable<Collider2D> Query(int layerMask)
        {
            foreach (Collider2D c in EngineQuery.ActiveComponents<Collider2D>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    yield return c;
                }
            }
        }

        // Host, once a frame: bodies move by their velocity, then trigger Enter/Stay/Exit messages go to
        // both objects of each pair with the other collider. (No Rigidbody2D is required for a trigger.)
        public static void HostSimulate(float dt)
        {
            foreach (Rigidbody2D body in EngineQuery.ActiveComponents<Rigidbody2D>())
            {
                // Only velocity moves a body here, whereas in Unity a dynamic Rigidbody2D also
                // falls under Physics2D.gravity scaled by its gravityScale.
                if (body.velocity.x != 0f || body.velocity.y != 0f)
                {
                    body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0f);
                }
            }

            var live = new List<Collider2D>();
            var shapes = new List<Shape2D>();
            foreach (Collider2D c in EngineQuery.ActiveComponents<Collider2D>())
            {
                if (c.enabled)
                {
                    live.Add(c);
                    shapes.Add(c.WorldShape());
                }
            }
            // Sweep along x so that only pairs whose x ranges meet are tested.
            var order = new int[live.Count];
            for (int i = 0; i < order.Length; i++)
            {
                order[i] = i;
            }
            Array.Sort(order, (p, q) => shapes[p].MinX.CompareTo(shapes[q].MinX) != 0 ? shapes[p].MinX.CompareTo(shapes[q].MinX) : p.CompareTo(q));

            var now = new List<Pair>();
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < order.Length; oj++)
                {
                    int j = order[oj];
                    if (shapes[j].MinX > shapes[i].MaxX)
                    {
                        break;
                    }
                    Collider2D a = live[i];
                    Collider2D b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && shapes[i].Overlaps(shapes[j]))
                    {
                        now.Add(new Pair(a, b));
                    }
                }
            }
            now.Sort((p, q) => p.Key.CompareTo(q.Key));

            var before = new HashSet<Pair>(touching);
            var after = new HashSet<Pair>(now);
            List<Pair> old = touching;
            touching = now;
            foreach (Pair p in now)
            {
                p.Send(before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (Pair p in old)
            {
                if (!after.Contains(p))
                {
                    p.Send("OnTriggerExit2D");
                }
            }
        }

        // Two colliders, identified by reference (a destroyed Object compares equal to null).
        private readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D A;
            public readonly Collider2D B;

            public Pair(Collider2D a, Collider2D b)
            {
                bool swap = a.GetInstanceID() > b.GetInstanceID();
                A = swap ? b : a;
                B = swap ? a : b;
            }

            public long Key { get { return ((long)A.GetInstanceID() << 32) | (uint)B.GetInstanceID(); } }

            public bool Equals(Pair other) { return ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B); }
            public override bool Equals(object obj) { return obj is Pair p && Equals(p); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(A) * 31 + RuntimeHelpers.GetHashCode(B); }

            public void Send(string message)
            {
                SendTo(A, B, message);
                SendTo(B, A, message);
            }

            private static void SendTo(Collider2D self, Collider2D other, string message)
            {
                GameObject go = self.gameObject;
                if (!self.destroyed && go != null && go.activeInHierarchy)
                {
                    go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
