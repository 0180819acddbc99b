// Stand-in for Unity's Collider, BoxCollider, Physics, Ray, RaycastHit and LayerMask: no physics is
// simulated. Physics.Raycast tests the ray against the enabled BoxColliders of the active scene
// objects on the layers asked for, each box taken in world space through its transform, and
// reports the nearest. The layer names are the project's Tags and Layers settings: Unity's
// built-in layers and the game's SeatTag layer (8).
namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
        public BoxCollider()
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        public Vector3 center { get; set; }

        public Vector3 size { get; set; }

        /// <summary>
        /// The distance along the ray (direction of length 1) to where it enters the box, or -1
        /// when it misses the box or starts inside it. The ray is taken into the box's local space,
        /// where the same parameter names the same point.
        /// </summary>
        internal float Enter(Ray ray)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin, axis);
                float d = Axis(direction, axis);
                float low = Axis(min, axis);
                float high = Axis(max, axis);
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < low || o > high)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (low - o) / d;
                float t2 = (high - o) / d;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter >= 0f && enter <= exit ? enter : -1f;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return (object)collider == null ? null : collider.transform; }
        }

        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "SeatTag" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.value = intVal;
            return mask;
        }

        /// <summary>
        /// The layer number of that name, or -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(s_names, layerName);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in GameObject.s_scene)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    float enter = box.enabled ? box.Enter(ray) : -1f;
                    if (enter >= 0f && enter <= distance && (!hit || enter < hitInfo.distance))
                    {
                        hit = true;
                        hitInfo.collider = box;
                        hitInfo.distance = enter;
                    }
                }
            }
            return hit;
        }
    }
}
