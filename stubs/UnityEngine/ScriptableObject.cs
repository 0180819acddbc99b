// Stand-in for Unity's ScriptableObject: a data asset class (read from *.asset files, see
// AssetReader.cs).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
