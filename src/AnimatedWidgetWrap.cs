/// <summary>
/// Exposes AnimatedWidget components to Lua under the name AnimatedWidget, with MonoBehaviour
/// registered as the base type. Register pairs the width and height properties with getter and
/// setter callbacks and adds New, GetClassType and __eq. All four accessors follow the same steps.
/// Each takes the component from stack index 1, and on failure raises an error that depends on
/// whether that slot held a table. Getters push one value and setters read the new value from index
/// 3. New always raises an error, so instances come only from C#.
/// </summary>
public class AnimatedWidgetWrap {
    public AnimatedWidgetWrap() {
    }
    /// <summary>
    /// Type pushed to scripts by GetClassType.
    /// </summary>
    private static System.Type classType = typeof(AnimatedWidget);
    public static void Register(System.IntPtr L) {
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateAnimatedWidget)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
        LuaField[] fields = new LuaField[]{new LuaField("width", new LuaInterface.LuaCSFunction(get_width), new LuaInterface.LuaCSFunction(set_width)), new LuaField("height", new LuaInterface.LuaCSFunction(get_height), new LuaInterface.LuaCSFunction(set_height))};
        LuaScriptMgr.RegisterLib(L, "AnimatedWidget", typeof(AnimatedWidget), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateAnimatedWidget(System.IntPtr L) {
        // Scripts cannot construct this class; calling New raises a Lua error and pushes nothing.
        LuaInterface.LuaDLL.luaL_error(L, "AnimatedWidget class does not have a constructor function");
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_width(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // Direct cast: a mapped object of a different class throws InvalidCastException, and only
        // a null result takes the error branch.
        AnimatedWidget target = (AnimatedWidget)luaObject;
        if (target == null) {
            // A table with no mapped object produces the unknown-member message, while nil and
            // other values produce the nil-index message.
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name width");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index width on a nil value");
            }
        }
        // Pushes the current width and returns 1 for that single result.
        LuaScriptMgr.Push(L, target.width);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_height(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // Same lookup as get_width, with the height field named in the messages.
        AnimatedWidget target = (AnimatedWidget)luaObject;
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name height");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index height on a nil value");
            }
        }
        // One result: the current height.
        LuaScriptMgr.Push(L, target.height);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_width(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // Setter lookup matches the getters, so a nil or unmapped receiver fails the same way.
        AnimatedWidget target = (AnimatedWidget)luaObject;
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name width");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index width on a nil value");
            }
        }
        // Index 3 is the assigned value after the object and key. The Lua number is narrowed to
        // float, so a value like 1.0000000001 is stored as 1.
        target.width = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_height(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // Same receiver check as set_width, reporting height in its messages.
        AnimatedWidget target = (AnimatedWidget)luaObject;
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name height");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index height on a nil value");
            }
        }
        // Reads the value from index 3 and narrows it to float, as set_width does.
        target.height = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L) {
        // Lua's == handler. Exactly two arguments are required. Values that are not
        // UnityEngine.Object become null through as, so two of them compare equal. Unity's
        // overloaded == also matches a destroyed component with null.
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
