// Stand-in for Unity's GameObject: a named, layered object with a Transform and a list of
// components. Objects made with the public constructor or Instantiate are in the scene; templates
// read by Resources and AssetBundle are not, so Find and the frame loop never see them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();

        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        Transform m_transform;

        public GameObject(string name)
            : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene)
            {
                EnterScene();
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_transform.parent;
                return m_activeSelf && ((object)parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            if (value && m_inScene && activeInHierarchy)
            {
                Engine.AwakeTree(this);
            }
        }

        /// <summary>
        /// The first live, active object of that name in the scene, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in s_scene)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// The first component whose class name is <paramref name="type"/>.
        /// </summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
            {
                if (c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Depth-first over this object and its children, looking only at active objects.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component found = GetComponent(type);
            if ((object)found != null)
            {
                return found;
            }
            foreach (Transform child in m_transform.m_children)
            {
                found = child.gameObject.GetComponentInChildren(type);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>
        /// On an active object in the scene the new component gets Awake at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (m_inScene)
            {
                Engine.Register(c);
                if (activeInHierarchy)
                {
                    Engine.SendAwake(c);
                }
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal void EnterScene()
        {
            m_inScene = true;
            s_scene.Add(this);
            foreach (Component c in m_components)
            {
                Engine.Register(c);
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.EnterScene();
            }
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            for (int i = m_components.Count - 1; i >= 0; i--)
            {
                Component c = m_components[i];
                Engine.Unregister(c);
                c.m_destroyed = true;
            }
            m_transform.AttachTo(null);
            s_scene.Remove(this);
            m_inScene = false;
            base.DestroyNow();
        }
    }
}
