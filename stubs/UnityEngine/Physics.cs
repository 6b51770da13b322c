// Part of the plain stand-in for the Unity game engine: bodies, colliders and casts against their world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        private bool moveSet;
        private Vector2 moveTarget;

        /// <summary>
        /// The x and y of the transform's position; z is kept.
        /// </summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Takes effect at the next physics step, in place of that step's move by velocity.
        /// </summary>
        public void MovePosition(Vector2 target)
        {
            moveTarget = target;
            moveSet = true;
        }

        /// <summary>
        /// One physics step: each body goes to its MovePosition target if one is set, else a body
        /// that is not kinematic moves by velocity * dt.
        /// </summary>
        internal static void StepAll(float dt)
        {
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>())
            {
                if (body.moveSet)
                    body.position = body.moveTarget;
                else if (!body.isKinematic)
                    body.position = body.position + body.velocity * dt;
                body.moveSet = false;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public abstract class Collider2D : Component
    {
        /// <summary>
        /// Sweeps a circle of the given radius (0 for a ray) from origin along dir (unit length, or
        /// zero for an overlap test) and gives the first contact with this collider's world bounds.
        /// A collider overlapping the start gives distance 0.
        /// </summary>
        internal abstract bool Cast(Vector2 origin, float radius, Vector2 dir, out RaycastHit2D hit);

        internal Vector2 WorldScale
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Cast(Vector2 origin, float radius, Vector2 dir, out RaycastHit2D hit)
        {
            hit = new RaycastHit2D();
            Vector2 c = transform.position;
            Vector2 s = WorldScale;
            Vector2 half = new Vector2(size.x * s.x / 2, size.y * s.y / 2);
            float enter, exit;
            int axis;
            // The box grown by the radius is what the circle's centre may not enter.
            if (!Physics.RayBox(new[] { origin.x, origin.y }, new[] { dir.x, dir.y },
                new[] { c.x - half.x - radius, c.y - half.y - radius }, new[] { c.x + half.x + radius, c.y + half.y + radius },
                out enter, out exit, out axis))
                return false;
            hit.distance = Mathf.Max(enter, 0);
            hit.centroid = origin + dir * hit.distance;
            if (enter <= 0)
                hit.normal = -dir;
            else if (axis == 0)
                hit.normal = new Vector2(dir.x > 0 ? -1 : 1, 0);
            else
                hit.normal = new Vector2(0, dir.y > 0 ? -1 : 1);
            Vector2 p = hit.centroid - hit.normal * radius;
            hit.point = new Vector2(Mathf.Clamp(p.x, c.x - half.x, c.x + half.x), Mathf.Clamp(p.y, c.y - half.y, c.y + half.y));
            hit.collider = this;
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Cast(Vector2 origin, float castRadius, Vector2 dir, out RaycastHit2D hit)
        {
            hit = new RaycastHit2D();
            Vector2 c = transform.position;
            float own = radius * Mathf.Max(WorldScale.x, WorldScale.y);
            float sum = own + castRadius;
            Vector2 oc = origin - c;
            float outside = Vector2.Dot(oc, oc) - sum * sum;
            if (outside <= 0)
            {
                hit.centroid = origin;
                hit.normal = -dir;
                hit.point = oc.magnitude > own ? c + oc * (own / oc.magnitude) : origin;
            }
            else
            {
                // Solves |oc + dir t| = sum for the nearer t ahead of the origin.
                float b = Vector2.Dot(oc, dir);
                float disc = b * b - outside;
                if (b >= 0 || disc < 0)
                    return false;
                hit.distance = -b - (float)System.Math.Sqrt(disc);
                hit.centroid = origin + dir * hit.distance;
                hit.normal = (hit.centroid - c) / sum;
                hit.point = c + hit.normal * own;
            }
            hit.collider = this;
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Vector2 centroid;
        public float distance;
        public Collider2D collider;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;

        public ContactPoint2D(Vector2 point, Vector2 normal)
        {
            this.point = point;
            this.normal = normal;
        }
    }

    /// <summary>
    /// What OnCollisionEnter2D receives; the host builds it for the other object of the contact.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;

        public Collision2D(GameObject other, params ContactPoint2D[] contacts)
        {
            gameObject = other;
            this.contacts = contacts;
        }

        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, float.PositiveInfinity);
        }

        /// <summary>
        /// The nearest box collider the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 o = ray.origin, d = ray.direction;
            foreach (BoxCollider box in EngineHost.Live<BoxCollider>())
            {
                Vector3 c = box.transform.position, s = box.transform.lossyScale;
                Vector3 half = new Vector3(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z)) / 2;
                float enter, exit;
                int axis;
                if (!RayBox(new[] { o.x, o.y, o.z }, new[] { d.x, d.y, d.z },
                    new[] { c.x - half.x, c.y - half.y, c.z - half.z }, new[] { c.x + half.x, c.y + half.y, c.z + half.z },
                    out enter, out exit, out axis))
                    continue;
                float distance = Mathf.Max(enter, 0);
                if (distance > maxDistance || (hit.collider != null && distance >= hit.distance))
                    continue;
                hit.distance = distance;
                hit.point = o + d * distance;
                hit.collider = box;
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Slab test of a ray against an axis-aligned box: the distances along dir where the ray
        /// enters and leaves it, and the axis of the entering face. False when the ray misses or
        /// the box lies behind it.
        /// </summary>
        internal static bool RayBox(float[] origin, float[] dir, float[] min, float[] max, out float enter, out float exit, out int axis)
        {
            enter = float.NegativeInfinity;
            exit = float.PositiveInfinity;
            axis = -1;
            for (int i = 0; i < origin.Length; i++)
            {
                if (dir[i] == 0)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                }
                if (t2 < exit)
                    exit = t2;
            }
            return enter <= exit && exit >= 0;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every 2D collider the ray enters, nearest first. A zero direction gives the colliders
        /// that contain the origin.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return CastAll(origin, 0, direction);
        }

        /// <summary>
        /// The circle swept along direction without a distance limit: its first contact with each
        /// 2D collider, nearest first.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            return CastAll(origin, radius, direction);
        }

        private static RaycastHit2D[] CastAll(Vector2 origin, float radius, Vector2 direction)
        {
            float length = direction.magnitude;
            Vector2 dir = length > 0 ? direction / length : Vector2.zero;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in EngineHost.Live<Collider2D>())
            {
                RaycastHit2D hit;
                if (collider.Cast(origin, radius, dir, out hit))
                    hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
