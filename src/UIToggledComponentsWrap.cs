/*
 * Lets Lua scripts use UIToggledComponents. Register publishes the Toggle call and read/write
 * access to the activate and deactivate lists, with MonoBehaviour as the base type. Callbacks find
 * the component in Lua stack slot 1. Property setters take the new value from slot 3, and every
 * callback returns how many values it pushed.
 */
using System;
using LuaInterface;
 
public class UIToggledComponentsWrap
{
	/// <summary>
	/// Cached Type that GetClassType pushes back to Lua on request.
	/// </summary>
	private static Type classType = typeof(UIToggledComponents);
 
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Toggle", Toggle),
			new LuaMethod("New", _CreateUIToggledComponents),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
 
		// Both fields are exposed with a getter and a setter, so Lua can replace either list as a
		// whole.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("activate", get_activate, set_activate),
			new LuaField("deactivate", get_deactivate, set_deactivate),
		};
 
		// Registered under the Lua name UIToggledComponents, with UnityEngine.MonoBehaviour as the
		// base type.
		LuaScriptMgr.RegisterLib(L, "UIToggledComponents", typeof(UIToggledComponents), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIToggledComponents(IntPtr L)
	{
		// No Lua constructor exists for this component, so New always raises a Lua error.
		LuaDLL.luaL_error(L, "UIToggledComponents class does not have a constructor function");
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_activate(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UIToggledComponents self=(UIToggledComponents)obj;
        // When slot 1 does not hold a UIToggledComponents, the error text depends on its Lua type.
        // A table is reported as an unknown member, and any other value as indexing nil.
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name activate");
            else
                LuaDLL.luaL_error(L, "attempt to index activate on a nil value");
        }
        
		// The list is pushed with PushObject as one object, unlike the array push used for
		// UITimer.List.
		LuaScriptMgr.PushObject(L, self.activate);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_deactivate(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UIToggledComponents self=(UIToggledComponents)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name deactivate");
            else
                LuaDLL.luaL_error(L, "attempt to index deactivate on a nil value");
        }
        
		LuaScriptMgr.PushObject(L, self.deactivate);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_activate(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UIToggledComponents self=(UIToggledComponents)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name activate");
            else
                LuaDLL.luaL_error(L, "attempt to index activate on a nil value");
        }
        
		// Slot 3 must resolve to a List<MonoBehaviour>. Slot 2 is not read, and the resolved list
		// replaces the whole field.
		self.activate = (System.Collections.Generic.List<UnityEngine.MonoBehaviour>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.MonoBehaviour>));
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_deactivate(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UIToggledComponents self=(UIToggledComponents)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name deactivate");
            else
                LuaDLL.luaL_error(L, "attempt to index deactivate on a nil value");
        }
        
		// Same conversion as activate: the value in slot 3 is read as a List<MonoBehaviour> and
		// assigned in full.
		self.deactivate = (System.Collections.Generic.List<UnityEngine.MonoBehaviour>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.MonoBehaviour>));
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Toggle(IntPtr L)
	{
        // Toggle takes only the component itself, so exactly one argument is required.
        LuaScriptMgr.CheckArgsCount(L, 1);
		// GetUnityObjectSelf resolves slot 1 using the type name UIToggledComponents before Toggle
		// is called on it.
		UIToggledComponents obj = (UIToggledComponents)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIToggledComponents");
            
        obj.Toggle();
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null here. Two non-Unity values therefore
		// compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;

	    // Unity's overloaded == applies, so a destroyed component counts as equal to nil.
	    bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
