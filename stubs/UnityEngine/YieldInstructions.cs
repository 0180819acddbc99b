// Stand-in for Unity's yield instructions: what a coroutine may yield to wait (null for one frame,
// WaitForSeconds, WaitForFixedUpdate, an AsyncOperation, WWW, or a nested Coroutine, which it waits
// to finish).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine. It ends normally, or is killed (stopped, failed, or its owner gone);
    /// only a normal end wakes the coroutines that yielded it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal object m_wait;
        internal int m_yieldFrame;
        internal float m_resumeTime;
        internal bool m_finished;
        internal bool m_killed;
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_routine = routine;
            m_methodName = methodName;
        }
    }

    /// <summary>
    /// An operation the frame loop advances once per frame (at the start of each frame) until it
    /// is done. This base one is done after one frame.
    /// </summary>
    public partial class AsyncOperation : YieldInstruction
    {
        internal float m_progress;
        internal bool m_isDone;

        internal AsyncOperation()
        {
            allowSceneActivation = true;
            Engine.AddOperation(this);
        }

        public bool isDone
        {
            get { return m_isDone; }
        }

        public float progress
        {
            get { return m_progress; }
        }

        public bool allowSceneActivation { get; set; }

        internal virtual void Tick()
        {
            m_progress = 1f;
            m_isDone = true;
        }
    }
}
