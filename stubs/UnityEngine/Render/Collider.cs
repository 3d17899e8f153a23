// Stand-in for Unity's Collider and BoxCollider: a shape in the object's space that Physics.Raycast
// tests rays against (no trigger or collision messages are sent).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The world-space box around the collider.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Where the ray first enters the collider within maxDistance; a ray starting inside misses.
        internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = bounds;
            Vector3 normal;
            float t;
            if (!RayBox(ray.origin, ray.direction, b.min, b.max, out t, out normal) || t > maxDistance) return false;
            hit.point = ray.GetPoint(t);
            hit.normal = normal;
            hit.distance = t;
            hit.collider = this;
            return true;
        }

        // Slab test of a ray against an axis-aligned box; t is the entry distance along dir.
        internal static bool RayBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float t, out Vector3 normal)
        {
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            normal = Vector3.zero;
            t = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = dir[axis], lo = min[axis], hi = max[axis];
                if (d == 0f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    normal = Vector3.zero;
                    normal[axis] = sign;
                }
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            if (tEnter < 0f) return false;
            t = tEnter;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 h = size * 0.5f;
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }

        // The exact box: the ray is taken into the object's space, tested there, and brought back.
        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Transform tr = transform;
            Vector3 localOrigin = tr.InverseTransformPoint(ray.origin);
            Vector3 localEnd = tr.InverseTransformPoint(ray.origin + ray.direction);
            Vector3 localDir = localEnd - localOrigin;
            Vector3 h = size * 0.5f;
            // Absolute size, so a negative size or scale still makes a proper box.
            h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
            float t;
            Vector3 localNormal;
            if (!RayBox(localOrigin, localDir, center - h, center + h, out t, out localNormal)) return false;
            Vector3 point = tr.TransformPoint(localOrigin + localDir * t);
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance) return false;
            hit.point = point;
            hit.normal = tr.TransformDirection(localNormal).normalized;
            hit.distance = distance;
            hit.collider = this;
            return true;
        }
    }
}
