// Stand-in for the Unity player's frame loop (not Unity API; hosts and tests drive it). Each Step is
// one frame: pending Awakes and Starts, one FixedUpdate, WaitForFixedUpdate coroutines, Update,
// coroutines waiting on null / WaitForSeconds / AsyncOperation / WWW / a finished Coroutine,
// Invokes, LateUpdate, OnGUI, then the Destroys of the frame. Messages go by name (private methods
// too) to live MonoBehaviours that are enabled and active in the hierarchy. Time advances by
// Time.fixedDeltaTime per frame and, when Paced, each frame lasts that long in real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Each frame runs exactly one FixedUpdate and one OnGUI pass. The Unity player differs: it
    /// runs FixedUpdate zero or more times a frame to keep pace with real time, and it can call
    /// OnGUI several times a frame for layout, repaint and input events.
    /// </summary>
    public static class Engine
    {
        sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<AsyncOperation> s_operations = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        static Engine()
        {
            Paced = true;
        }

        public static bool Paced { get; set; }

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Step()
        {
            long frameStart = System.Diagnostics.Stopwatch.GetTimestamp();
            Time.Advance();
            foreach (AsyncOperation op in s_operations.ToArray())
            {
                op.Tick();
                if (op.m_isDone)
                {
                    s_operations.Remove(op);
                }
            }
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (!b.m_awoken && IsActive(b))
                {
                    SendAwake(b);
                }
            }
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_awoken && !b.m_started && IsLive(b))
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
            }
            Broadcast("FixedUpdate");
            RunCoroutines(true);
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            foreach (Object obj in s_pendingDestroy.ToArray())
            {
                if (obj)
                {
                    obj.DestroyNow();
                }
            }
            s_pendingDestroy.Clear();
            if (Paced)
            {
                double elapsed = (double)(System.Diagnostics.Stopwatch.GetTimestamp() - frameStart) / System.Diagnostics.Stopwatch.Frequency;
                int wait = (int)((Time.fixedDeltaTime - elapsed) * 1000.0);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
        }

        /// <summary>
        /// Steps frames until Application.Quit or until the seconds of game time have run out, then
        /// sends OnApplicationQuit. beforeFrame runs before each frame.
        /// </summary>
        public static void Run(float seconds, Action beforeFrame = null)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                if (beforeFrame != null)
                {
                    beforeFrame();
                }
                Step();
            }
            Broadcast("OnApplicationQuit");
        }

        /// <summary>
        /// Sends OnApplicationPause(paused), as the player does when the app loses or gets focus.
        /// </summary>
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        internal static void Register(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null)
            {
                s_behaviours.Add(b);
            }
        }

        internal static void Unregister(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null)
            {
                s_behaviours.Remove(b);
                s_invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
                foreach (Coroutine co in s_coroutines.ToArray())
                {
                    if (ReferenceEquals(co.m_owner, b))
                    {
                        Kill(co);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!s_pendingDestroy.Contains(obj))
            {
                s_pendingDestroy.Add(obj);
            }
        }

        internal static void AddOperation(AsyncOperation op)
        {
            s_operations.Add(op);
        }

        internal static void SendAwake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null && !b.m_awoken)
            {
                b.m_awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// Awake for every behaviour under root that is active and has not had it yet.
        /// </summary>
        internal static void AwakeTree(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in root.m_components.ToArray())
            {
                SendAwake(c);
            }
            foreach (Transform child in root.transform.m_children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        static bool IsActive(MonoBehaviour b)
        {
            return b && b.gameObject.m_inScene && b.gameObject.activeInHierarchy;
        }

        static bool IsLive(MonoBehaviour b)
        {
            return b.m_enabled && IsActive(b);
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_started && IsLive(b))
                {
                    Send(b, message, args);
                }
            }
        }

        /// <summary>
        /// The instance method of that name and parameter count (private ones too) declared on the
        /// type or a base below MonoBehaviour, or null.
        /// </summary>
        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + parameterCount;
            MethodInfo method;
            if (s_methods.TryGetValue(key, out method))
            {
                return method;
            }
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                    {
                        method = m;
                        break;
                    }
                }
            }
            s_methods[key] = method;
            return method;
        }

        /// <summary>
        /// An exception thrown by the method is logged, as the player does.
        /// </summary>
        static object Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo method = FindMethod(b.GetType(), name, args.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine routine is null");
                return null;
            }
            if (!IsActive(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
        {
            if (FindMethod(owner.GetType(), methodName, hasValue ? 1 : 0) == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = Send(owner, methodName, hasValue ? new object[] { value } : new object[0]) as IEnumerator;
            return routine == null ? null : StartCoroutine(owner, routine, methodName);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (ReferenceEquals(co.m_owner, owner) && (methodName == null || co.m_methodName == methodName))
                {
                    Kill(co);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            PendingInvoke invoke = new PendingInvoke();
            invoke.owner = owner;
            invoke.methodName = methodName;
            invoke.time = Time.time + time;
            s_invokes.Add(invoke);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke invoke in s_invokes.ToArray())
            {
                if (Time.Reached(invoke.time) && s_invokes.Remove(invoke) && IsActive(invoke.owner))
                {
                    Send(invoke.owner, invoke.methodName);
                }
            }
        }

        /// <summary>
        /// Runs the routine to its next yield. A normal end wakes the coroutines waiting on it at
        /// once; an exception is logged and kills it.
        /// </summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Kill(co);
                return;
            }
            if (co.m_killed)
            {
                return;
            }
            if (!more)
            {
                co.m_finished = true;
                s_coroutines.Remove(co);
                foreach (Coroutine waiter in co.m_waiters.ToArray())
                {
                    if (!waiter.m_killed && ReferenceEquals(waiter.m_wait, co) && IsActive(waiter.m_owner))
                    {
                        Advance(waiter);
                    }
                }
                co.m_waiters.Clear();
                return;
            }
            object wait = co.m_routine.Current;
            co.m_wait = wait;
            co.m_yieldFrame = Time.frameCount;
            WaitForSeconds seconds = wait as WaitForSeconds;
            if (seconds != null)
            {
                co.m_resumeTime = Time.time + seconds.m_seconds;
            }
            Coroutine inner = wait as Coroutine;
            if (inner != null && !inner.m_finished && !inner.m_killed)
            {
                inner.m_waiters.Add(co);
            }
        }

        static void Kill(Coroutine co)
        {
            co.m_killed = true;
            s_coroutines.Remove(co);
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_killed || co.m_finished)
                {
                    continue;
                }
                if (!IsActive(co.m_owner))
                {
                    Kill(co);
                    continue;
                }
                if (co.m_yieldFrame < Time.frameCount && IsReady(co, fixedStep))
                {
                    Advance(co);
                }
            }
        }

        static bool IsReady(Coroutine co, bool fixedStep)
        {
            object wait = co.m_wait;
            if (wait is WaitForFixedUpdate)
            {
                return fixedStep;
            }
            if (fixedStep)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.Reached(co.m_resumeTime);
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).m_finished;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            if (wait is WWW)
            {
                return ((WWW)wait).isDone;
            }
            return true;
        }
    }
}
