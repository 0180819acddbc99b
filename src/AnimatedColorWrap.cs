/// <summary>
/// Exposes AnimatedColor components to Lua under the library name AnimatedColor. The library lists
/// New, GetClassType and __eq, and one color property read and written through get_color and
/// set_color, with MonoBehaviour as the registered base type. Every callback works on the Lua stack
/// behind L and returns the count of values it pushed. New always fails, so scripts can only use
/// components that C# code passes in.
/// </summary>
public class AnimatedColorWrap {
    public AnimatedColorWrap() {
    }
    /// <summary>
    /// Cached type that GetClassType returns to scripts.
    /// </summary>
    private static System.Type classType = typeof(AnimatedColor);
    public static void Register(System.IntPtr L) {
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateAnimatedColor)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
        LuaField[] fields = new LuaField[]{new LuaField("color", new LuaInterface.LuaCSFunction(get_color), new LuaInterface.LuaCSFunction(set_color))};
        LuaScriptMgr.RegisterLib(L, "AnimatedColor", typeof(AnimatedColor), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateAnimatedColor(System.IntPtr L) {
        // Rejects construction from Lua with a script error; nothing is pushed.
        LuaInterface.LuaDLL.luaL_error(L, "AnimatedColor class does not have a constructor function");
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_color(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // A null target leads to one of two errors below. An object of the wrong class fails at
        // this cast with InvalidCastException instead.
        AnimatedColor target = (AnimatedColor)luaObject;
        if (target == null) {
            // A table without a mapped object means the script asked for a member this binding
            // lacks, so it gets the unknown-member message. Other values, such as nil, get the
            // nil-index message.
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name color");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index color on a nil value");
            }
        }
        LuaScriptMgr.Push(L, target.color);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_color(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        AnimatedColor target = (AnimatedColor)luaObject;
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name color");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index color on a nil value");
            }
        }
        // The assigned value sits at index 3, behind the object and the field name, and is read as
        // a UnityEngine.Color by the script manager.
        target.color = LuaScriptMgr.GetColor(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L) {
        // Implements == for scripts: exactly two arguments are required. Each side is cast with
        // as, so non-Unity values turn into null and compare equal to each other. Unity's == also
        // treats destroyed objects as null.
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
