// Stand-in for Unity's MonoBehaviour: a script component. The frame loop (Engine) sends it Awake,
// Start, FixedUpdate, Update, LateUpdate, OnGUI, OnApplicationPause and OnApplicationQuit by name,
// runs its coroutines and its Invokes.
using System.Collections;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        /// <summary>
        /// The routine runs at once up to its first yield, then from the frame loop.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>
        /// Starts the IEnumerator method of that name (private ones too); StopCoroutine(name)
        /// stops it.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, methodName, null, false);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Engine.StartCoroutine(this, methodName, value, true);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        /// <summary>
        /// Calls the parameterless method of that name (private ones too) after time seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }
}
