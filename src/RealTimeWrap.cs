/// <summary>
/// Exposes RealTime to Lua scripts under the name "RealTime", with MonoBehaviour as its base type.
/// Register passes LuaScriptMgr.RegisterLib the callbacks: a constructor stub, the class type, the
/// time and deltaTime getters, and an equality metamethod. Each callback reads its arguments from
/// the Lua stack at L and returns how many values it pushed.
/// </summary>
public class RealTimeWrap {
    public RealTimeWrap() {
    }
    private static System.Type classType = typeof(RealTime);
    public static void Register(System.IntPtr L) {
        // "__eq" is the Lua metamethod name, so == between two wrapped values from Lua runs
        // Lua_Eq.
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateRealTime)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
        // The setter slot is null, so no setter is registered for either field.
        LuaField[] fields = new LuaField[]{new LuaField("time", new LuaInterface.LuaCSFunction(get_time), null), new LuaField("deltaTime", new LuaInterface.LuaCSFunction(get_deltaTime), null)};
        LuaScriptMgr.RegisterLib(L, "RealTime", typeof(RealTime), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateRealTime(System.IntPtr L) {
        LuaInterface.LuaDLL.luaL_error(L, "RealTime class does not have a constructor function");
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_time(System.IntPtr L) {
        LuaScriptMgr.Push(L, RealTime.time);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_deltaTime(System.IntPtr L) {
        LuaScriptMgr.Push(L, RealTime.deltaTime);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L) {
        // Exactly two arguments are required: the two operands of ==.
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Arguments that are not UnityEngine.Object become null through as, so two such values
        // compare equal; Unity's == also treats a destroyed object as equal to null.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
