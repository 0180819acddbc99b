/*
 * Exposes the MainGame class to Lua scripts by registering a table named "MainGame" whose entries
 * are static callbacks. Each callback reads its arguments from the Lua stack, with the MainGame
 * object itself at index 1 for instance calls, then calls the matching MainGame member. It pushes
 * any result back and returns how many values it pushed, which Lua takes as the result count.
 * Register must run on a Lua state before scripts can use "MainGame". The four fields are
 * read-only from Lua because each is registered without a setter.
 */
using System;
using LuaInterface;

public class MainGameWrap
{
	public MainGameWrap()
	{
	}

	/// <summary>
	/// Cached once per process and handed back unchanged by GetClassType.
	/// </summary>
	private static Type classType = typeof(MainGame);

	/// <summary>
	/// Binds each Lua-visible name to its callback; "New" maps to _CreateMainGame, so Lua
	/// constructs instances with MainGame.New().
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[] 
		{
			new LuaMethod("OnStart", OnStart),
			new LuaMethod("Update", Update),
			new LuaMethod("LateUpdate", LateUpdate),
			new LuaMethod("FixedUpdate", FixedUpdate),
			new LuaMethod("OnGUI", OnGUI),
			new LuaMethod("OnApplicationQuit", OnApplicationQuit),
			new LuaMethod("OnApplicationPause", OnApplicationPause),
			new LuaMethod("TranslateTo", TranslateTo),
			new LuaMethod("StartCoroutine", StartCoroutine),
			new LuaMethod("StartCoroutine_Auto", StartCoroutine_Auto),
			new LuaMethod("StopAllCoroutines", StopAllCoroutines),
			new LuaMethod("StopCoroutine", StopCoroutine),
			new LuaMethod("New", _CreateMainGame),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field has a getter and a null setter, so Lua can read these values but not assign
		// them through this table.
		LuaField[] fields = new LuaField[] 
		{
			new LuaField("Instance", get_Instance, null),
			new LuaField("MainObject", get_MainObject, null),
			new LuaField("MainScript", get_MainScript, null),
			new LuaField("CurrentState", get_CurrentState, null),
		};

		LuaScriptMgr.RegisterLib(L, "MainGame", typeof(MainGame), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMainGame(IntPtr L)
	{
		// lua_gettop counts the values passed, so a call of MainGame.New() arrives with a count of
		// 0.
		int count = LuaDLL.lua_gettop(L);

        if (count == 0)
		{
			MainGame obj = new MainGame();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Any argument at all, for example MainGame.New(1) with a count of 1, is rejected with
			// a Lua error instead of being ignored.
			LuaDLL.luaL_error(L, "invalid arguments to method: MainGame.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Reads the static MainGame.Instance and never looks at the stack, so it gives the same result
	/// whether it is read from the class table or through an instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, MainGame.Instance);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MainObject(IntPtr L)
	{
		// Index 1 is the value being indexed; when it holds no .NET object, o and therefore obj
		// come back null.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MainGame obj = (MainGame)o;

        if (obj == null)
        {
            // The Lua type chooses the message: a table means the member was read from the
            // MainGame class table instead of an instance, and anything else is reported as
            // indexing nil.
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name MainObject");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index MainObject on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.MainObject);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MainScript(IntPtr L)
	{
		// Same lookup and error choice as get_MainObject, with MainScript in the messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MainGame obj = (MainGame)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name MainScript");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index MainScript on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.MainScript);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CurrentState(IntPtr L)
	{
		// Same lookup and error choice as get_MainObject; unlike the two getters above, the result
		// is pushed with PushObject.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MainGame obj = (MainGame)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name CurrentState");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index CurrentState on a nil value");
            }
        }

		LuaScriptMgr.PushObject(L, obj.CurrentState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStart(IntPtr L)
	{
		// Exactly three values are required: self, then the GameObject and the Main argument,
		// which is what a Lua call such as game:OnStart(go, main) puts on the stack.
		LuaScriptMgr.CheckArgsCount(L, 3);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		Main arg1 = (Main)LuaScriptMgr.GetUnityObject(L, 3, typeof(Main));
		obj.OnStart(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		// The frame and lifecycle forwards below take only self, so a count other than 1 is
		// rejected before the call.
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LateUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.LateUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FixedUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.FixedUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnGUI(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.OnGUI();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnApplicationQuit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.OnApplicationQuit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnApplicationPause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		// The pause flag is read from index 2 and passed straight to OnApplicationPause.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.OnApplicationPause(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TranslateTo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The State that TranslateTo returns is pushed, so the Lua caller receives it as its
		// single result.
		State o = obj.TranslateTo(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartCoroutine(IntPtr L)
	{
		// The overload is picked from the argument count and the types on the stack, with self
		// counted as the first value.
		int count = LuaDLL.lua_gettop(L);

		// The string test comes first, so game:StartCoroutine("Run") gives a count of 2 with a
		// string at index 2 and takes this branch.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(MainGame), typeof(string)))
		{
			MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			UnityEngine.Coroutine o = obj.StartCoroutine(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;

		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(MainGame), typeof(System.Collections.IEnumerator)))
		{
			MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
			System.Collections.IEnumerator arg0 = (System.Collections.IEnumerator)LuaScriptMgr.GetLuaObject(L, 2);
			UnityEngine.Coroutine o = obj.StartCoroutine(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3)
		{
			MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			object arg1 = LuaScriptMgr.GetVarObject(L, 3);
			UnityEngine.Coroutine o = obj.StartCoroutine(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			// Any other shape falls through to this error, for example game:StartCoroutine() with
			// a count of 1.
			LuaDLL.luaL_error(L, "invalid arguments to method: MainGame.StartCoroutine");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartCoroutine_Auto(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		// Unlike the IEnumerator branch of StartCoroutine, the enumerator is read with
		// GetNetObject and the IEnumerator type.
		System.Collections.IEnumerator arg0 = (System.Collections.IEnumerator)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.IEnumerator));
		UnityEngine.Coroutine o = obj.StartCoroutine_Auto(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopAllCoroutines(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		obj.StopAllCoroutines();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopCoroutine(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainGame obj = (MainGame)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainGame");
		// Only the name form is bound here, so a coroutine can be stopped from Lua only by the
		// string it was started with.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.StopCoroutine(arg0);
		return 0;
	}
}
