/*
 * Exposes StateStart to Lua. Register builds a table of name-to-callback pairs and hands it, with
 * an empty field list, to LuaScriptMgr.RegisterLib under the name "StateStart". Each callback
 * follows the Lua C-function convention: it reads its arguments from the stack of L and returns
 * how many results it pushed. Instance callbacks take the StateStart from stack slot 1 and forward
 * to the method of the same name. Besides the lifecycle hooks, this file also wraps
 * OnNetDisconnect and OnQuit, which StateWrap does not register.
 */
using System;
using LuaInterface;

public class StateStartWrap
{
	public StateStartWrap() { }
	/// <summary>
	/// The Type that GetClassType pushes to Lua.
	/// </summary>
	static Type classType = typeof(StateStart);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("StartLoading", StartLoading),
			new LuaMethod("OnEnter", OnEnter),
			new LuaMethod("OnExit", OnExit),
			new LuaMethod("OnUpdate", OnUpdate),
			new LuaMethod("OnLateUpdate", OnLateUpdate),
			new LuaMethod("OnNetDisconnect", OnNetDisconnect),
			new LuaMethod("OnQuit", OnQuit),
			new LuaMethod("OnFixedUpdate", OnFixedUpdate),
			new LuaMethod("OnPause", OnPause),
			new LuaMethod("OnResume", OnResume),
			new LuaMethod("OnApplicationQuit", OnApplicationQuit),
			new LuaMethod("New", _CreateStateStart),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[0];
		// The final argument is State here, where StateWrap passes object, so StateStart is
		// registered against State's type.
		LuaScriptMgr.RegisterLib(L, "StateStart", typeof(StateStart), regs, fields, typeof(State));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateStateStart(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an object. StateStart.New() gives a count of 0,
		// while StateStart:New() also passes the class table, makes the count 1 and takes the
		// error branch.
		if (count == 0)
		{
			StateStart obj = new StateStart();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: StateStart.New");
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
	static int StartLoading(IntPtr L)
	{
		// The count includes the object itself, so the Lua call must pass it in slot 1.
		// obj:StartLoading() passes this check and obj.StartLoading() does not.
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		// The enumerator is handed to Lua as it came back, and this wrapper does not step through
		// it.
		System.Collections.IEnumerator o = obj.StartLoading();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEnter(IntPtr L)
	{
		// Each hook wrapper below repeats one pattern: check that only the object was passed,
		// fetch it from slot 1, call the hook and report zero results.
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnEnter();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnExit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnExit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLateUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnLateUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnNetDisconnect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnNetDisconnect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnQuit(IntPtr L)
	{
		// Two slots are required: the StateStart in slot 1 and the GameObject in slot 2, as in
		// obj:OnQuit(go).
		LuaScriptMgr.CheckArgsCount(L, 2);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		// Slot 2 is read as a UnityEngine GameObject and cast before it is forwarded.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.OnQuit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFixedUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnFixedUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnPause();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnResume();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnApplicationQuit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		StateStart obj = (StateStart)LuaScriptMgr.GetNetObjectSelf(L, 1, "StateStart");
		obj.OnApplicationQuit();
		return 0;
	}
}
