/// <summary>
/// Exposes AnimatedAlpha components to Lua scripts. Register installs a library named AnimatedAlpha
/// with New, GetClassType and __eq, plus an alpha property backed by a getter and a setter, and
/// passes MonoBehaviour as its base type. Each callback reads its arguments from the Lua stack
/// behind L and returns how many results it pushed. The alpha accessors expect the component at
/// stack index 1. New only raises an error, so scripts can work only with instances handed over
/// from C#.
/// </summary>
public class AnimatedAlphaWrap {
    public AnimatedAlphaWrap() {
    }
    /// <summary>
    /// Type object that GetClassType pushes, matching the typeof(AnimatedAlpha) given to
    /// RegisterLib.
    /// </summary>
    private static System.Type classType = typeof(AnimatedAlpha);
    public static void Register(System.IntPtr L) {
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateAnimatedAlpha)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
        LuaField[] fields = new LuaField[]{new LuaField("alpha", new LuaInterface.LuaCSFunction(get_alpha), new LuaInterface.LuaCSFunction(set_alpha))};
        LuaScriptMgr.RegisterLib(L, "AnimatedAlpha", typeof(AnimatedAlpha), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateAnimatedAlpha(System.IntPtr L) {
        // Any script call to New ends in a Lua error; the zero return exists only to fit the
        // callback signature.
        LuaInterface.LuaDLL.luaL_error(L, "AnimatedAlpha class does not have a constructor function");
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_alpha(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        // A direct cast, so a mapped object of another class throws InvalidCastException rather
        // than falling into the null branch below.
        AnimatedAlpha target = (AnimatedAlpha)luaObject;
        if (target == null) {
            // The message tells the script what it indexed: a table that maps to no object reports
            // an unknown member, and anything else, such as nil, reports indexing a nil value.
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name alpha");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index alpha on a nil value");
            }
        }
        LuaScriptMgr.Push(L, target.alpha);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_alpha(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        AnimatedAlpha target = (AnimatedAlpha)luaObject;
        if (target == null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name alpha");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index alpha on a nil value");
            }
        }
        // Index 3 holds the assigned value, after the object and the key. The Lua number is
        // narrowed to float, so a value like 0.1234567891 keeps only float precision.
        target.alpha = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L) {
        // Backs Lua's == operator. Operands that are not UnityEngine.Object become null through
        // as, so two such operands compare equal. Unity's overloaded == also counts a destroyed
        // object as equal to null.
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
