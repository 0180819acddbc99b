// Stand-in for Unity's Component and Behaviour: something attached to a GameObject; a Behaviour can
// be switched off with enabled.
namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Destroying a component takes it off its GameObject; the Transform cannot be destroyed.
        /// </summary>
        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if ((object)m_gameObject != null)
            {
                m_gameObject.m_components.Remove(this);
            }
            Engine.Unregister(this);
            base.DestroyNow();
        }
    }

    public partial class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            // This setter only stores the flag, whereas Unity also calls OnEnable or OnDisable on
            // an active object when enabled changes.
            set { m_enabled = value; }
        }
    }
}
