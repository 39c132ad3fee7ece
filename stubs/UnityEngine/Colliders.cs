// Stand-in for the Unity engine: colliders (BoxCollider; BoxCollider2D, CircleCollider2D) and Rigidbody2D, with their world shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        // Enabled and on an active object.
        internal bool Live { get { return enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public BoxCollider()
        {
            EngineQuery.Track(this);
        }

        // The box in world space: its center, rotation and half extents (scaled by lossyScale).
        internal void WorldBox(out Vector3 worldCenter, out Quaternion rotation, out Vector3 half)
        {
            Transform t = transform;
            worldCenter = t.TransformPoint(center);
            rotation = t.rotation;
            Vector3 s = Vector3.Scale(size, t.lossyScale);
            half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
        }

        // Distance along the ray to the box's surface (0 when the ray starts inside), or -1 if missed.
        internal float RayDistance(Ray ray, float maxDistance)
        {
            Vector3 c, half;
            Quaternion rot;
            WorldBox(out c, out rot, out half);
            Quaternion inv = Quaternion.Inverse(rot);
            Vector3 o = inv * (ray.origin - c);
            Vector3 d = inv * ray.direction;
            float tMin = 0f;
            float tMax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -half[i] || o[i] > half[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i];
                float t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return -1f;
                }
            }
            return tMin;
        }

        internal bool OverlapsSphere(Vector3 point, float radius)
        {
            Vector3 c, half;
            Quaternion rot;
            WorldBox(out c, out rot, out half);
            Vector3 p = Quaternion.Inverse(rot) * (point - c);
            Vector3 nearest = new Vector3(
                Math.Clamp(p.x, -half.x, half.x),
                Math.Clamp(p.y, -half.y, half.y),
                Math.Clamp(p.z, -half.z, half.z));
            return (p - nearest).sqrMagnitude <= radius * radius;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D()
        {
            EngineQuery.Track(this);
        }

        internal bool Live { get { return enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; } }

        internal abstract Shape2D WorldShape();

        internal Vector2 WorldCenter()
        {
            Vector3 p = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            return new Vector2(p.x, p.y);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(WorldCenter(), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f;
            return Shape2D.Box(WorldCenter(), half, transform.eulerAngles.z * Mathf.Deg2Rad);
        }
    }

    /// <summary>
    /// Velocity is only stored; nothing moves the body, unlike Unity's physics step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Rigidbody2D()
        {
            EngineQuery.Track(this);
        }
    }

    // A 2D collider's shape in world space: a circle, or a box rotated about z.
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 center;
        public float radius;
        public Vector2 half;
        public Vector2 axisX;
        public Vector2 axisY;

        public float MinX { get { return center.x - ExtentX; } }
        public float MaxX { get { return center.x + ExtentX; } }
        private float ExtentX { get { return circle ? radius : Extent(new Vector2(1f, 0f)); } }

        public static Shape2D Circle(Vector2 center, float radius)
        {
            return new Shape2D { circle = true, center = center, radius = radius };
        }

        public static Shape2D Box(Vector2 center, Vector2 half, float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            return new Shape2D
            {
                center = center,
                half = half,
                axisX = new Vector2(cos, sin),
                axisY = new Vector2(-sin, cos)
            };
        }

        public bool Overlaps(Shape2D other)
        {
            if (circle && other.circle)
            {
                float r = radius + other.radius;
                return (center - other.center).sqrMagnitude <= r * r;
            }
            if (circle)
            {
                return other.OverlapsCircle(center, radius);
            }
            if (other.circle)
            {
                return OverlapsCircle(other.center, other.radius);
            }
            // Two boxes: separating axis test on the four edge directions.
            Vector2[] axes = { axisX, axisY, other.axisX, other.axisY };
            foreach (Vector2 axis in axes)
            {
                float d = Math.Abs(Vector2.Dot(other.center - center, axis));
                if (d > Extent(axis) + other.Extent(axis))
                {
                    return false;
                }
            }
            return true;
        }

        public bool OverlapsCircle(Vector2 point, float r)
        {
            if (circle)
            {
                float sum = radius + r;
                return (point - center).sqrMagnitude <= sum * sum;
            }
            Vector2 rel = point - center;
            float lx = Vector2.Dot(rel, axisX);
            float ly = Vector2.Dot(rel, axisY);
            float dx = lx - Math.Clamp(lx, -half.x, half.x);
            float dy = ly - Math.Clamp(ly, -half.y, half.y);
            return dx * dx + dy * dy <= r * r;
        }

        private float Extent(Vector2 axis)
        {
            return half.x * Math.Abs(Vector2.Dot(axisX, axis)) + half.y * Math.Abs(Vector2.Dot(axisY, axis));
        }
    }

    // Components of the kinds the physics, camera and animator queries scan, kept as they are made
    // (creation order); destroyed ones are dropped as the lists are read.
    internal static class EngineQuery
    {
        private static class Registry<T>
        {
            public static readonly List<T> Items = new List<T>();
        }

        public static void Track<T>(T component) where T : Component
        {
            Registry<T>.Items.Add(component);
        }

        // The tracked components of kind T that sit on active objects.
        public static List<T> ActiveComponents<T>() where T : Component
        {
            List<T> all = Registry<T>.Items;
            all.RemoveAll(c => c.destroyed || (c.gameObject != null && c.gameObject.destroyed));
            var list = new List<T>();
            foreach (T c in all)
            {
                if (c.gameObject != null && c.gameObject.activeInHierarchy)
                {
                    list.Add(c);
                }
            }
            return list;
        }
    }
}
