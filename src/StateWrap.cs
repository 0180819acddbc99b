/*
 * Exposes State to Lua through the same registration pattern. Register pairs method names with
 * callbacks and adds five properties, each with a getter. Only SceneName and IsEntered also get a
 * setter; the other three pass null for it and are read-only from Lua. Method wrappers fetch the
 * State from slot 1 with GetNetObjectSelf and forward the call. Property accessors fetch slot 1
 * with GetLuaObject, cast it and raise a Lua error naming the member when it is null. Getters push
 * one value, while setters read the new value from slot 3 and push nothing.
 */
using System;
using LuaInterface;

public class StateWrap
{
	public StateWrap() { }
	static Type classType = typeof(State);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("StartLoading", StartLoading),
			new LuaMethod("OnEnter", OnEnter),
			new LuaMethod("OnExit", OnExit),
			new LuaMethod("OnUpdate", OnUpdate),
			new LuaMethod("OnLateUpdate", OnLateUpdate),
			new LuaMethod("OnFixedUpdate", OnFixedUpdate),
			new LuaMethod("OnPause", OnPause),
			new LuaMethod("OnResume", OnResume),
			new LuaMethod("OnApplicationQuit", OnApplicationQuit),
			new LuaMethod("New", _CreateState),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("StateName", get_StateName, null),
			new LuaField("SceneName", get_SceneName, set_SceneName),
			new LuaField("IsLoaded", get_IsLoaded, null),
			new LuaField("IsEntered", get_IsEntered, set_IsEntered),
			new LuaField("LuaObj", get_LuaObj, null),
		};

		// The final argument is object here, and StateStartWrap passes State in its place when
		// registering StateStart.
		LuaScriptMgr.RegisterLib(L, "State", typeof(State), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateState(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Exactly one argument is accepted. State.New(name) gives a count of 1 and builds a State
		// from that string, while State:New(name) also passes the class table, makes the count 2
		// and takes the error branch.
		if (count == 1)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			State obj = new State(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: State.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StateName(IntPtr L)
	{
		// GetLuaObject returns whatever stands in slot 1; a value of a non-State type makes the
		// cast throw.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			// The error message depends on slot 1's Lua type. A table is reported as having no
			// such member, and nil or any other type is reported as a nil value being indexed.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name StateName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index StateName on a nil value");
			}
		}

		// One value is pushed, hence the return of 1.
		LuaScriptMgr.Push(L, obj.StateName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneName(IntPtr L)
	{
		// Uses the same null handling as get_StateName, with SceneName in the messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SceneName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SceneName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.SceneName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsLoaded(IntPtr L)
	{
		// Uses the same pattern; IsLoaded has no setter, so Lua can read it but not assign it.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsLoaded");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsLoaded on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsLoaded);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsEntered(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsEntered");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsEntered on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsEntered);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LuaObj(IntPtr L)
	{
		// Uses the same pattern for LuaObj, which is also read-only from Lua.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LuaObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LuaObj on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LuaObj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SceneName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		// The setter repeats the getter's null check, so assigning to a missing object fails with
		// the same messages.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SceneName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SceneName on a nil value");
			}
		}

		// The new value is read from slot 3, after the object in slot 1, which matches the object,
		// key, value layout of a Lua __newindex call. A value placed in slot 2 would be ignored.
		obj.SceneName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsEntered(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		State obj = (State)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsEntered");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsEntered on a nil value");
			}
		}

		// GetBoolean reads slot 3 as the new IsEntered flag.
		obj.IsEntered = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartLoading(IntPtr L)
	{
		// The object counts as the single argument, so obj:StartLoading() passes this check and
		// obj.StartLoading() does not.
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		// The enumerator goes back to Lua unchanged; stepping through it is left to the Lua side.
		System.Collections.IEnumerator o = obj.StartLoading();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnter(IntPtr L)
	{
		// Every lifecycle wrapper from here on checks that only the object was passed, fetches it
		// from slot 1 with "State" as the expected name, calls the hook and reports zero results.
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnEnter();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnExit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnExit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLateUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnLateUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFixedUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnFixedUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnPause();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnResume();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnApplicationQuit(IntPtr L)
	{
		// State has no OnNetDisconnect or OnQuit wrappers; only StateStartWrap registers those.
		LuaScriptMgr.CheckArgsCount(L, 1);
		State obj = (State)LuaScriptMgr.GetNetObjectSelf(L, 1, "State");
		obj.OnApplicationQuit();
		return 0;
	}
}
