/*
 * Binds CalcCenter's static members to Lua under the name CalcCenter, together with a New
 * constructor that takes no arguments and the readable and writable Center field. No callback
 * reads an instance from the stack, so arguments start at slot 1 and Lua calls these with dot
 * syntax; a colon call would add one to the argument count. Each wrapper checks the argument
 * count, converts Lua values to int or Transform, and calls CalcCenter. Only Distance and the
 * Center getter push a result.
 */
using LuaInterface;

public class CalcCenterWrap
{
	public CalcCenterWrap()
	{
	}

	private static System.Type classType = typeof(CalcCenter);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("LateUpdate", LateUpdate),
			new LuaMethod("Add", Add),
			new LuaMethod("WeightUpdate", WeightUpdate),
			new LuaMethod("Remove", Remove),
			new LuaMethod("Distance", Distance),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateCalcCenter),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Center", get_Center, set_Center),
		};

		LuaScriptMgr.RegisterLib(L, "CalcCenter", typeof(CalcCenter), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCalcCenter(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Any argument at all makes New raise a Lua error instead of constructing.
		if (count == 0)
		{
			CalcCenter obj = new CalcCenter();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: CalcCenter.New");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Center(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, CalcCenter.Center);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Center(System.IntPtr L)
	{
		// The new value is read from stack slot 3, after the two values the setter call receives
		// ahead of it.
		CalcCenter.Center = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LateUpdate(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CalcCenter.LateUpdate();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Add(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The cast truncates Lua numbers toward zero, so 2.7 becomes 2. The same holds for every
		// int argument below.
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		System.Int32 arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		CalcCenter.Add(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WeightUpdate(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		CalcCenter.WeightUpdate(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Remove(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		CalcCenter.Remove(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Distance(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Single o = CalcCenter.Distance(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CalcCenter.Clear();
		return 0;
	}
}
