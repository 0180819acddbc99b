// Stand-in for Unity's Animator, AnimatorStateInfo, Animation, AnimationClip and AnimationCurve:
// nothing is animated. An Animator keeps the parameters the code sets and is in one state of its
// controller, which has one layer. The controller is plain data, the Animator's field "transitions"
// that a prefab sets, one entry per transition:
//
//   "transitions": ["Action=0:idle", "Action=1:relax", "Action=3:run"]
//
// "PARAMETER=VALUE:STATE": SetInteger(PARAMETER, VALUE) enters STATE at once (the first such entry;
// no blending, timing or clips); a value with no entry leaves the state as it is. The Animator
// starts in the state of the first entry whose VALUE is 0 (every parameter starts at 0), or in no
// state. FireEvent (a stand-in extra) delivers an animation event as a playing clip would. An
// Animation holds clips by name; a clip's length is set by whoever makes it. An AnimationCurve is
// only held and passed along by the code, so it has no keys here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_name;

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized]
        readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();
        [NonSerialized]
        string m_state;

        public string[] transitions = new string[0];

        public void SetInteger(string name, int value)
        {
            m_integers[name] = value;
            m_state = Target(name, value) ?? m_state;
        }

        public int GetInteger(string name)
        {
            int value;
            m_integers.TryGetValue(name, out value);
            return value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_name = m_state ?? Target(null, 0);
            return info;
        }

        /// <summary>
        /// The state of the first transition with that value on that parameter (on any, for null),
        /// or null when there is none.
        /// </summary>
        string Target(string parameter, int value)
        {
            foreach (string transition in transitions)
            {
                string[] parts = transition.Split('=', ':');
                if ((parameter == null || parts[0] == parameter) && int.Parse(parts[1]) == value)
                {
                    return parts[2];
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name (private ones too) on every script of this object, with
        /// the parameter when the method takes one, as Unity does for an event in a clip. An
        /// exception in the method is logged.
        /// </summary>
        public void FireEvent(string functionName, object parameter = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = FindReceiver(script.GetType(), functionName);
                if (method == null)
                {
                    continue;
                }
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? new object[0] : new object[] { Argument(parameter, parameters[0].ParameterType) };
                try
                {
                    method.Invoke(script, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + functionName + "' has no receiver!");
            }
        }

        static MethodInfo FindReceiver(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        static object Argument(object parameter, Type type)
        {
            if (parameter is IConvertible && type.IsPrimitive)
            {
                return Convert.ChangeType(parameter, type);
            }
            return parameter;
        }
    }

    public class Animation : Behaviour
    {
        readonly List<string> m_names = new List<string>();
        readonly List<AnimationClip> m_clips = new List<AnimationClip>();

        public void AddClip(AnimationClip clip, string newName)
        {
            m_names.Add(newName);
            m_clips.Add(clip);
        }

        public AnimationClip GetClip(string name)
        {
            int index = m_names.IndexOf(name);
            return index < 0 ? null : m_clips[index];
        }

        public int GetClipCount()
        {
            return m_clips.Count;
        }
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Seconds; settable here (in Unity it follows from the clip's curves).
        /// </summary>
        public float length { get; set; }
    }

    public class AnimationCurve
    {
    }
}
