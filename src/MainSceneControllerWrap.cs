/*
 * Exposes MainSceneController to Lua as a table named "MainSceneController" with instance methods
 * and a single read-only Instance field. Each callback checks the exact argument count and takes
 * the controller from stack index 1. It converts the remaining values to the expected .NET types,
 * forwards them, and pushes nothing, except GetClassType and the Instance getter. Lua cannot
 * construct the class, so scripts reach it only through Instance or an object pushed to them.
 */
using System;
using LuaInterface;

public class MainSceneControllerWrap
{
	public MainSceneControllerWrap()
	{
	}

	/// <summary>
	/// Pushed back unchanged by GetClassType.
	/// </summary>
	private static Type classType = typeof(MainSceneController);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[] 
		{
			new LuaMethod("Add", Add),
			new LuaMethod("ClearModel", ClearModel),
			new LuaMethod("Clear", Clear),
			new LuaMethod("SetActive", SetActive),
			new LuaMethod("Start", Start),
			new LuaMethod("OnDrag", OnDrag),
			new LuaMethod("OnClick", OnClick),
			new LuaMethod("SetLuaObj", SetLuaObj),
			new LuaMethod("SetOnSpin", SetOnSpin),
			new LuaMethod("ReleaseLua", ReleaseLua),
			new LuaMethod("OnFinished", OnFinished),
			new LuaMethod("New", _CreateMainSceneController),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Instance is the only field, and it has no setter, so Lua can read it but not assign it.
		LuaField[] fields = new LuaField[] 
		{
			new LuaField("Instance", get_Instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "MainSceneController", typeof(MainSceneController), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMainSceneController(IntPtr L)
	{
		// New is registered only so that MainSceneController.New() fails with a clear Lua error; a
		// usable controller has to come from the Instance field.
		LuaDLL.luaL_error(L, "MainSceneController class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		// Reads the static Instance and ignores the stack, so it behaves the same when read from
		// the class table or through an object.
		LuaScriptMgr.PushObject(L, MainSceneController.Instance);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Add(IntPtr L)
	{
		// Three values are required: self, the GameObject to add, and a boolean flag at index 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.Add(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearModel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.ClearModel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		// The Lua number is cast to int, so a fractional value is truncated; for example 2.7
		// becomes 2 and -1.5 becomes -1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.SetActive(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.Start();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDrag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		// Index 2 is converted to a Vector2 before OnDrag receives it.
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnClick(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.OnClick();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLuaObj(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		// Hands the controller a reference to the Lua table at index 2.
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.SetLuaObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnSpin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		// The Lua function at index 2 is passed as a LuaFunction reference.
		LuaInterface.LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnSpin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseLua(IntPtr L)
	{
		// Takes only self and forwards to ReleaseLua on the controller.
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.ReleaseLua();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFinished(IntPtr L)
	{
		// Takes only self, like ReleaseLua, so a count other than 1 is rejected before OnFinished
		// runs.
		LuaScriptMgr.CheckArgsCount(L, 1);
		MainSceneController obj = (MainSceneController)LuaScriptMgr.GetNetObjectSelf(L, 1, "MainSceneController");
		obj.OnFinished();
		return 0;
	}
}
