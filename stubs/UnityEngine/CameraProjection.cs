// Stand-in for Unity's Camera conversions between world and screen: a plain perspective (fieldOfView)
// or orthographic (orthographicSize) projection from the camera's transform onto the whole
// Screen, looking along the transform's forward axis. A screen point is in pixels from the bottom
// left, with z the distance in front of the camera; rays start on the near plane (0.3).
namespace UnityEngine
{
    public partial class Camera
    {
        const float NearClipPlane = 0.3f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(view.z);
            return new Vector3((0.5f + 0.5f * view.x / half.x) * Screen.width, (0.5f + 0.5f * view.y / half.y) * Screen.height, view.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            Vector3 view = new Vector3((position.x / Screen.width - 0.5f) * 2f * half.x, (position.y / Screen.height - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * view;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }

        /// <summary>
        /// Half the width and height of what the camera sees at that distance.
        /// </summary>
        Vector2 HalfExtent(float distance)
        {
            float aspect = (float)Screen.width / Screen.height;
            float halfHeight = orthographic ? orthographicSize : distance * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }
    }
}
