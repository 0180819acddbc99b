// Stand-in for Unity's Camera: the settings the code reads and writes; nothing is drawn.
namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public Camera()
        {
            fieldOfView = 60f;
            orthographicSize = 5f;
        }

        /// <summary>
        /// The first enabled, active camera tagged "MainCamera" or named "Main Camera"; failing
        /// that, the first enabled, active camera; null when there is none.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in GameObject.s_scene)
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    Camera camera = go.GetComponent<Camera>();
                    if ((object)camera == null || !camera.enabled)
                    {
                        continue;
                    }
                    if (go.tag == "MainCamera" || go.name == "Main Camera")
                    {
                        return camera;
                    }
                    if ((object)first == null)
                    {
                        first = camera;
                    }
                }
                return first;
            }
        }

        public int cullingMask { get; set; }

        public float fieldOfView { get; set; }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; }
    }
}
