/*
 * Lets Lua scripts use UITimer components. Register hands LuaScriptMgr a table of callable methods
 * and a table of property accessors, with MonoBehaviour as the base type. Each callback reads its
 * arguments from the Lua stack at fixed slots, with slot 1 always the object, and acts on the
 * UITimer instance found there. The int it returns is the number of values it left on the stack
 * for Lua.
 */
using System;
using LuaInterface;
 
public class UITimerWrap
{
	/// <summary>
	/// Cached once so GetClassType can push the same Type on every call.
	/// </summary>
	private static Type classType = typeof(UITimer);
 
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("AddCallback", AddCallback),
			new LuaMethod("New", _CreateUITimer),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
 
		// Each entry pairs a getter with a setter, so Lua scripts can both read and assign these
		// three members.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("List", get_List, set_List),
			new LuaField("StartTime", get_StartTime, set_StartTime),
			new LuaField("TotalTime", get_TotalTime, set_TotalTime),
		};
 
		// Registers under the Lua name UITimer with UnityEngine.MonoBehaviour as the base type.
		LuaScriptMgr.RegisterLib(L, "UITimer", typeof(UITimer), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUITimer(IntPtr L)
	{
		// UITimer has no Lua constructor, so calling New from Lua always raises this error.
		LuaDLL.luaL_error(L, "UITimer class does not have a constructor function");
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_List(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        // A null self means slot 1 did not resolve to a UITimer. A Lua table there gets the
        // "unknown member" message, and anything else gets the nil-index message.
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name List");
            else
                LuaDLL.luaL_error(L, "attempt to index List on a nil value");
        }
        
		// The array is pushed as a Lua array, so the getter returns one value.
		LuaScriptMgr.PushArray(L, self.List);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StartTime(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name StartTime");
            else
                LuaDLL.luaL_error(L, "attempt to index StartTime on a nil value");
        }
        
		LuaScriptMgr.Push(L, self.StartTime);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TotalTime(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name TotalTime");
            else
                LuaDLL.luaL_error(L, "attempt to index TotalTime on a nil value");
        }
        
		LuaScriptMgr.Push(L, self.TotalTime);
		return 1;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_List(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name List");
            else
                LuaDLL.luaL_error(L, "attempt to index List on a nil value");
        }
        
		// Setters take the new value from slot 3 and never read slot 2. A Lua array there is read
		// back as UILabel elements.
		self.List = LuaScriptMgr.GetArrayObject<UILabel>(L, 3);
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_StartTime(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name StartTime");
            else
                LuaDLL.luaL_error(L, "attempt to index StartTime on a nil value");
        }
        
		// The Lua number is cast to float before it is stored. TotalTime is set the same way
		// below.
		self.StartTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TotalTime(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        UITimer self=(UITimer)obj;
        if (self == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name TotalTime");
            else
                LuaDLL.luaL_error(L, "attempt to index TotalTime on a nil value");
        }
        
		self.TotalTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCallback(IntPtr L)
	{
        // Exactly three arguments are required: the timer, a number and a callback.
        LuaScriptMgr.CheckArgsCount(L, 3);
		UITimer obj = (UITimer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UITimer");
            
        float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
        // The third argument must resolve to an EventDelegate.Callback. It is passed to
        // UITimer.AddCallback along with the number from slot 2.
        EventDelegate.Callback arg1 = (EventDelegate.Callback)LuaScriptMgr.GetNetObject(L, 3, typeof(EventDelegate.Callback));
        obj.AddCallback(arg0, arg1);
		return 0;
	}
 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any value that is not a UnityEngine.Object into null. Two such values
		// therefore both become null and compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;

	    // This uses Unity's overloaded ==, so a destroyed component compared with nil gives true.
	    bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
