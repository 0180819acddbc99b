/*
 * Exposes the UIButtonKeys component to Lua as a library named "UIButtonKeys". Register builds a
 * method table and a table of five navigation fields, then hands both to LuaScriptMgr.RegisterLib.
 * Each callback reads its arguments from the Lua stack passed in L, pushes any result, and returns
 * how many values it pushed. The field accessors all follow one pattern: they resolve the target
 * object from stack slot 1 and raise a Lua error when it is missing.
 */
using System;
using LuaInterface;

public class UIButtonKeysWrap
{
	public UIButtonKeysWrap()
	{
	}

	/// <summary>
	/// Cached type object that GetClassType pushes back to Lua.
	/// </summary>
	private static System.Type classType = typeof(UIButtonKeys);

	public static void Register(System.IntPtr L)
	{
		// Lua-visible functions. "__eq" is a Lua metamethod, so Lua's == operator on two of these
		// objects runs Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Upgrade", _UIButtonKeysUpgrade),
			new LuaMethod("New", _CreateUIButtonKeys),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua field name with its getter and setter callbacks.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("selectOnClick", get_selectOnClick, set_selectOnClick),
			new LuaField("selectOnUp", get_selectOnUp, set_selectOnUp),
			new LuaField("selectOnDown", get_selectOnDown, set_selectOnDown),
			new LuaField("selectOnLeft", get_selectOnLeft, set_selectOnLeft),
			new LuaField("selectOnRight", get_selectOnRight, set_selectOnRight),
		};

		// Registers everything under the global name "UIButtonKeys", with UIKeyNavigation passed
		// as the further type argument.
		LuaScriptMgr.RegisterLib(L, "UIButtonKeys", typeof(UIButtonKeys), regs, fields, typeof(UIKeyNavigation));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIButtonKeys(IntPtr L)
	{
		// Calling UIButtonKeys.New from Lua always raises this error.
		LuaDLL.luaL_error(L, "UIButtonKeys class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes one value, so the callback returns 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selectOnClick(IntPtr L)
	{
		// Slot 1 holds the object being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		// A missing object gets one of two messages. If slot 1 is a Lua table, the field is
		// reported as an unknown member name. Any other value, such as nil, is reported as
		// indexing a nil value.
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnClick on a nil value");
			}
		}
		// Pushes the linked button, and the return of 1 tells Lua one result is on the stack.
		LuaScriptMgr.Push(L, obj.selectOnClick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selectOnUp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnUp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnUp on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.selectOnUp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selectOnDown(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnDown on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.selectOnDown);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selectOnLeft(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnLeft");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnLeft on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.selectOnLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selectOnRight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnRight");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnRight on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.selectOnRight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selectOnClick(IntPtr L)
	{
		// Setters receive the object, the key and the new value in slots 1, 2 and 3, matching
		// Lua's __newindex argument order.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnClick on a nil value");
			}
		}
		// The value in slot 3 is fetched as a UIButtonKeys and stored on the object. Lua cannot
		// assign an object of another type to these links this way.
		obj.selectOnClick = (UIButtonKeys)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIButtonKeys));
		// Setters push nothing, so they return 0.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selectOnUp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnUp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnUp on a nil value");
			}
		}
		obj.selectOnUp = (UIButtonKeys)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIButtonKeys));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selectOnDown(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnDown on a nil value");
			}
		}
		obj.selectOnDown = (UIButtonKeys)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIButtonKeys));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selectOnLeft(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnLeft");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnLeft on a nil value");
			}
		}
		obj.selectOnLeft = (UIButtonKeys)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIButtonKeys));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selectOnRight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIButtonKeys obj = (UIButtonKeys)o;

		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name selectOnRight");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index selectOnRight on a nil value");
			}
		}
		// The same slot-3 rule applies to the right-hand link.
		obj.selectOnRight = (UIButtonKeys)LuaScriptMgr.GetUnityObject(L, 3, typeof(UIButtonKeys));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _UIButtonKeysUpgrade(IntPtr L)
	{
		// Exactly one argument is accepted, the object itself, written as obj:Upgrade() in Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Fetches slot 1 as the self object; the string names the expected type.
		UIButtonKeys obj = (UIButtonKeys)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIButtonKeys");
		obj.Upgrade();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" casts turn any argument that is not a UnityEngine.Object into null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses Unity's == for UnityEngine.Object, under which a destroyed object also compares
		// equal to null. Example: comparing two Lua numbers gives null == null, so the result is
		// true.
		bool o = obj1 == obj2;
		// Pushes the boolean result, one value, back to Lua.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
