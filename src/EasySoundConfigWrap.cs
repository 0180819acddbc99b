/*
 * Exposes EasySoundConfig's static fields and its parameterless constructor to Lua scripts through
 * LuaInterface. Register builds a method table and a field table, then hands both to
 * LuaScriptMgr.RegisterLib under the Lua name "EasySoundConfig". Each field's getter and setter
 * reads or writes the static field directly, so Lua and C# share one set of values. Every callback
 * returns how many values it pushed onto the Lua stack.
 */
using System;
using LuaInterface;

public class EasySoundConfigWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateEasySoundConfig),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("MAX_PAN_DISTANCE", get_MAX_PAN_DISTANCE, set_MAX_PAN_DISTANCE),
			new LuaField("ROLLOF_FMODE", get_ROLLOF_FMODE, set_ROLLOF_FMODE),
			new LuaField("soundVolume", get_soundVolume, set_soundVolume),
			new LuaField("pushGetEnergy", get_pushGetEnergy, set_pushGetEnergy),
			new LuaField("pushFullEnergy", get_pushFullEnergy, set_pushFullEnergy),
			new LuaField("pushFreeRMBLottery", get_pushFreeRMBLottery, set_pushFreeRMBLottery),
		};

		// System.Object is given as the base type of the registered library.
		LuaScriptMgr.RegisterLib(L, "EasySoundConfig", typeof(EasySoundConfig), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua.
	/// </summary>
	private static Type classType = typeof(EasySoundConfig);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateEasySoundConfig(IntPtr L)
	{
		// lua_gettop gives the number of arguments Lua passed to New.
		int count = LuaDLL.lua_gettop(L);

		// New accepts only a call with no arguments; any argument count above zero raises a Lua
		// error instead of creating an object.
		if (count == 0)
		{
			EasySoundConfig obj = new EasySoundConfig();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: EasySoundConfig.New");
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
	static int get_MAX_PAN_DISTANCE(IntPtr L)
	{
		LuaScriptMgr.Push(L, EasySoundConfig.MAX_PAN_DISTANCE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ROLLOF_FMODE(IntPtr L)
	{
		// The cast to Enum makes the call bind to the Push overload that takes Enum.
		LuaScriptMgr.Push(L, (Enum)EasySoundConfig.ROLLOF_FMODE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_soundVolume(IntPtr L)
	{
		LuaScriptMgr.Push(L, EasySoundConfig.soundVolume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pushGetEnergy(IntPtr L)
	{
		LuaScriptMgr.Push(L, EasySoundConfig.pushGetEnergy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pushFullEnergy(IntPtr L)
	{
		LuaScriptMgr.Push(L, EasySoundConfig.pushFullEnergy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pushFreeRMBLottery(IntPtr L)
	{
		LuaScriptMgr.Push(L, EasySoundConfig.pushFreeRMBLottery);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MAX_PAN_DISTANCE(IntPtr L)
	{
		// Setters read the assigned value from stack index 3 and narrow the Lua number from double
		// to float.
		EasySoundConfig.MAX_PAN_DISTANCE = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ROLLOF_FMODE(IntPtr L)
	{
		// The rolloff mode arrives as a boxed object and is unboxed to AudioRolloffMode.
		EasySoundConfig.ROLLOF_FMODE = (UnityEngine.AudioRolloffMode)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AudioRolloffMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_soundVolume(IntPtr L)
	{
		EasySoundConfig.soundVolume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pushGetEnergy(IntPtr L)
	{
		EasySoundConfig.pushGetEnergy = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pushFullEnergy(IntPtr L)
	{
		EasySoundConfig.pushFullEnergy = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pushFreeRMBLottery(IntPtr L)
	{
		EasySoundConfig.pushFreeRMBLottery = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
}
