/*
 * Exposes the UIGridLoop component to Lua by registering static callbacks that Lua calls with the
 * raw interpreter state. Register runs first and publishes the method table and the field
 * accessors under the Lua name UIGridLoop, with MonoBehaviour declared as the base type. Each
 * method callback checks its argument count, takes the component from stack slot 1, converts the
 * remaining slots to C# values, calls the matching UIGridLoop method and returns how many values
 * it pushed back. Field accessors share one null-check pattern before they read or write the
 * component's public fields.
 */
using System;
using LuaInterface;

public class UIGridLoopWrap
{
	/// <summary>
	/// Cached once so that GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(UIGridLoop);

	public static void Register(IntPtr L)
	{
		// Each entry binds a Lua-visible name to a static callback. "__eq" is the metamethod Lua
		// consults for == between two of these objects.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("CreateItemData", CreateItemData),
			new LuaMethod("UpdateListItem", UpdateListItem),
			new LuaMethod("UpdateMaxCount", UpdateMaxCount),
			new LuaMethod("GetItemList", GetItemList),
			new LuaMethod("SetDelegate", SetDelegate),
			new LuaMethod("New", _CreateUIGridLoop),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter, used on read, with a setter, used on assignment, so Lua code
		// can read and write these four members as plain properties.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_scrollView", get_m_scrollView, set_m_scrollView),
			new LuaField("m_lerpPosY", get_m_lerpPosY, set_m_lerpPosY),
			new LuaField("m_lerpPosX", get_m_lerpPosX, set_m_lerpPosX),
			new LuaField("m_columnLimit", get_m_columnLimit, set_m_columnLimit),
		};

		// Without this call Lua has no UIGridLoop table, so every name above would be undefined on
		// the Lua side.
		LuaScriptMgr.RegisterLib(L, "UIGridLoop", typeof(UIGridLoop), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Bound to "New" only to give a clear message. The component cannot be built from Lua, so the
	/// call always raises an error and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIGridLoop(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UIGridLoop class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// The returned 1 tells Lua that one value, the Type, was left on the stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_scrollView(IntPtr L)
	{
		// Slot 1 holds the object being indexed. The cast succeeds for null, so a missing object
		// reaches the check below instead of failing here.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		// luaL_error raises a Lua error and does not return, so the field access below only runs
		// with a non-null object. A table in slot 1 means the name was looked up on the class
		// table rather than an instance.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_scrollView");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_scrollView on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_scrollView);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lerpPosY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosY");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosY on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_lerpPosY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lerpPosX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosX");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosX on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_lerpPosX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_columnLimit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_columnLimit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_columnLimit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.m_columnLimit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_scrollView(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_scrollView");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_scrollView on a nil value");
			}
		}

		// Setters read slot 3 because an assignment hands over the object, the key and then the
		// value, in that order.
		obj.m_scrollView = (UIScrollView)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIScrollView));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lerpPosY(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosY");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosY on a nil value");
			}
		}

		// The assigned value must convert to a Vector3. The same holds for m_lerpPosX.
		obj.m_lerpPosY = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lerpPosX(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_lerpPosX");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_lerpPosX on a nil value");
			}
		}

		obj.m_lerpPosX = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_columnLimit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIGridLoop obj = (UIGridLoop)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_columnLimit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_columnLimit on a nil value");
			}
		}

		// Lua numbers are doubles and the cast truncates toward zero: assigning 2.7 stores 2, and
		// -1.5 stores -1.
		obj.m_columnLimit = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// The count includes the object itself in slot 1, so 2 means the receiver plus one string
		// array.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
		obj.Init(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateItemData(IntPtr L)
	{
		// Seven slots: the receiver, then a string, an integer and four more strings, passed on in
		// that order.
		LuaScriptMgr.CheckArgsCount(L, 7);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Truncated like the setters, so 3.9 arrives as 3.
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
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		// The Lua number is truncated to an int before UpdateListItem receives it. UpdateMaxCount
		// converts its argument the same way.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.UpdateListItem(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateMaxCount(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.UpdateMaxCount(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetItemList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		// The list returned by UIGridLoop is pushed as a single object, so Lua receives one value
		// rather than a table of widgets.
		System.Collections.Generic.List<UIWidget> o = obj.GetItemList();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDelegate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UIGridLoop obj = (UIGridLoop)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIGridLoop");
		// Slots 2 and 3 must each hold a value that converts to UIEventListener.VoidDelegate. They
		// are passed to SetDelegate in that order.
		UIEventListener.VoidDelegate arg0 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UIEventListener.VoidDelegate));
		UIEventListener.VoidDelegate arg1 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		obj.SetDelegate(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast yields null for anything that is not a UnityEngine.Object instead of
		// throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's == operator is used here, which also treats a destroyed object as equal to null.
		// When neither argument is a UnityEngine.Object, both sides are null and the result is
		// true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
