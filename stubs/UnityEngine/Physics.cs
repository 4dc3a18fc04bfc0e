// Stand-in for the Unity engine: the camera's projection, colliders and raycasts.
// The camera projects orthographically and colliders are boxes aligned with the world axes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The projection below is orthographic whatever this holds, while the engine projects in
        /// perspective when it is false.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main => Engine.AllObjects()
            .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        /// <summary>z of the point is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }

        /// <summary>As the engine, the ray starts at the camera's plane and the point's z is not used.</summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(s.x, s.y, 0));
            // The ray always points along world +z whatever the camera's rotation, where the
            // engine casts along the camera's forward direction.
            return new Ray(origin, Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal Bounds WorldBounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Vector3 c = transform.TransformPoint(offset);
            Vector3 s = Vector3.Scale(transform.lossyScale, size);
            return Math.Abs(point.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(s.y) / 2;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = Hits(ray, maxDistance).FirstOrDefault();
            return hit.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray) => Hits(ray, float.PositiveInfinity).ToArray();

        /// <summary>The enabled BoxColliders of active objects that the ray passes through, nearest first.</summary>
        static IEnumerable<RaycastHit> Hits(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Engine.AllObjects().Where(g => g.activeInHierarchy))
                foreach (var box in go.components.OfType<BoxCollider>())
                    if (box.enabled && Intersect(ray, box.WorldBounds, out float d) && d <= maxDistance)
                        hits.Add(new RaycastHit { collider = box, distance = d });
            return hits.OrderBy(h => h.distance);
        }

        static bool Intersect(Ray ray, Bounds b, out float distance)
        {
            // Starting tMin at 0 makes a ray that begins inside a box hit it at distance 0, while
            // the engine's raycast does not report a collider that contains the ray's origin.
            float tMin = 0, tMax = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            distance = tMin;
            return true;
        }
    }
}
