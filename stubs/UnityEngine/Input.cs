// Stand-in for Unity's Input: the host sets key state with SetKey (a stand-in extra) and the mouse
// position with the mousePosition setter.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                s_held.Add(key);
            }
            else
            {
                s_held.Remove(key);
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key);
        }
    }
}
