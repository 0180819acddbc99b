/*
 * Exposes the Unity component LoopScrollView to Lua scripts by registering a table of static
 * callbacks under the Lua name "LoopScrollView", with MonoBehaviour as its registered base type.
 * Each callback receives the Lua state, reads its arguments from stack slots starting at 1 (slot 1
 * is the target instance), forwards them to the component, and returns how many values it pushed
 * back. Method callbacks check the exact argument count first, and field getters and setters
 * report a missing instance with a Lua error.
 */
using System;
using LuaInterface;

public class LoopScrollViewWrap
{
	/// <summary>
	/// Builds the name-to-callback tables and hands them to LuaScriptMgr.RegisterLib; a name left
	/// out of these arrays is not reachable from Lua even if its callback exists below.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("CreateItemData", CreateItemData),
			new LuaMethod("UpdateListItem", UpdateListItem),
			new LuaMethod("UpdateMaxCount", UpdateMaxCount),
			new LuaMethod("GetItemList", GetItemList),
			new LuaMethod("SetDelegate", SetDelegate),
			new LuaMethod("New", _CreateLoopScrollView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter and a setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_scrollView", get_m_scrollView, set_m_scrollView),
			new LuaField("m_lerpPosY", get_m_lerpPosY, set_m_lerpPosY),
			new LuaField("m_lerpPosX", get_m_lerpPosX, set_m_lerpPosX),
			new LuaField("m_columnLimit", get_m_columnLimit, set_m_columnLimit),
		};

		LuaScriptMgr.RegisterLib(L, "LoopScrollView", typeof(LoopScrollView), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Bound to "New" so that a call to it from Lua fails with a clear message; scripts cannot
	/// construct a LoopScrollView this way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLoopScrollView(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below is only
		// there to satisfy the compiler.
		LuaDLL.luaL_error(L, "LoopScrollView class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached once so GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(LoopScrollView);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_scrollView(IntPtr L)
	{
		// If slot 1 does not hold a LoopScrollView the cast throws rather than yielding null; null
		// here means slot 1 resolved to no object.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means a Lua-side table was indexed with this name, so the message
			// says the member is unknown rather than that the receiver is nil.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_scrollView");
			else
				LuaDLL.luaL_error(L, "attempt to index m_scrollView on a nil value");
		}

		// Reached only with a non-null obj, because the error branch above does not return
		// normally.
		LuaScriptMgr.Push(L, obj.m_scrollView);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lerpPosY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosY");
			else
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosY on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_lerpPosY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lerpPosX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosX");
			else
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosX on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_lerpPosX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_columnLimit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_columnLimit");
			else
				LuaDLL.luaL_error(L, "attempt to index m_columnLimit on a nil value");
		}

		LuaScriptMgr.Push(L, obj.m_columnLimit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_scrollView(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_scrollView");
			else
				LuaDLL.luaL_error(L, "attempt to index m_scrollView on a nil value");
		}

		// The new value is read from slot 3, and slot 2 is not read.
		obj.m_scrollView = (UIScrollView)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIScrollView));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lerpPosY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosY");
			else
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosY on a nil value");
		}

		// Read as a Vector3 through LuaScriptMgr.GetVector3.
		obj.m_lerpPosY = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lerpPosX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosX");
			else
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosX on a nil value");
		}

		obj.m_lerpPosX = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_columnLimit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LoopScrollView obj = (LoopScrollView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_columnLimit");
			else
				LuaDLL.luaL_error(L, "attempt to index m_columnLimit on a nil value");
		}

		// The Lua number is truncated toward zero by the cast, so 2.7 stores 2 and -1.5 stores -1.
		obj.m_columnLimit = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// Three slots: the instance followed by the two arguments of LoopScrollView.Init.
		LuaScriptMgr.CheckArgsCount(L, 3);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		// Truncated like every number argument in this class, so 4.9 is passed as 4.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.Init(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateItemData(IntPtr L)
	{
		// Seven slots: the instance and six arguments, five strings and one integer, read in this
		// exact positional order.
		LuaScriptMgr.CheckArgsCount(L, 7);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		obj.CreateItemData(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateListItem(IntPtr L)
	{
		// Two slots: the instance and an integer.
		LuaScriptMgr.CheckArgsCount(L, 2);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.UpdateListItem(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateMaxCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.UpdateMaxCount(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetItemList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		// The returned list is pushed as a .NET object rather than converted to a Lua table.
		System.Collections.Generic.List<UIWidget> o = obj.GetItemList();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDelegate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		LoopScrollView obj = (LoopScrollView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LoopScrollView");
		// Both delegates must already be .NET VoidDelegate objects in slots 2 and 3; GetNetObject
		// is asked for exactly that type.
		UIEventListener.VoidDelegate arg0 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UIEventListener.VoidDelegate));
		UIEventListener.VoidDelegate arg1 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		obj.SetDelegate(arg0, arg1);
		return 0;
	}

	/// <summary>
	/// Serves as the Lua equality metamethod for LoopScrollView values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any value that is not a UnityEngine.Object into null, so two such
		// values compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded ==, which also treats a destroyed object as equal
		// to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
