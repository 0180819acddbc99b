/// <summary>
/// Exposes the UIButtonActivate component to Lua scripts. Register builds a method table and a
/// table of two fields with getter and setter callbacks, then passes both to
/// LuaScriptMgr.RegisterLib with MonoBehaviour as the base type. Each callback reads its arguments
/// from the Lua stack, pushes any results, and returns how many values it pushed. Scripts cannot
/// construct instances; they work with existing components through the field callbacks and compare
/// them with __eq.
/// </summary>
public class UIButtonActivateWrap {
	public UIButtonActivateWrap() {
	}

	/// <summary>
	/// Computed once and pushed by GetClassType on every call.
	/// </summary>
	private static System.Type classType = typeof(UIButtonActivate);

	public static void Register(System.IntPtr L) {
		LuaMethod[] regs = new LuaMethod[] {
			new LuaMethod("New", _CreateUIButtonActivate),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[] {
			new LuaField("target", get_target, set_target),
			new LuaField("state", get_state, set_state),
		};

		// The field table lets scripts read and write target and state as properties, with each
		// access routed to the matching get_ or set_ callback.
		LuaScriptMgr.RegisterLib(L, "UIButtonActivate", typeof(UIButtonActivate), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateUIButtonActivate(System.IntPtr L) {
		// luaL_error raises a Lua error and does not return normally, so the return below is not
		// reached.
		LuaInterface.LuaDLL.luaL_error(L, "UIButtonActivate class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonActivate obj = (UIButtonActivate)o;

		// A table at slot 1 that is not a UIButtonActivate yields "unknown member name"; any other
		// non-object value, such as nil, yields the nil-index message.
		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name target");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index target on a nil value");
			}
		}

		// Returning 1 tells Lua that one value, the target GameObject, was pushed.
		LuaScriptMgr.Push(L, obj.target);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_state(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonActivate obj = (UIButtonActivate)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name state");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index state on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.state);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonActivate obj = (UIButtonActivate)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name target");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index target on a nil value");
			}
		}

		// The new value is taken from stack slot 3 and converted to a GameObject.
		obj.target = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_state(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonActivate obj = (UIButtonActivate)o;

		if (obj == null) {
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE) {
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name state");
			} else {
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index state on a nil value");
			}
		}

		// Setters return 0 because they push nothing.
		obj.state = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-casts turn non-Unity values into null, so two such values compare equal: for
		// example, two plain tables give null == null, which is true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
