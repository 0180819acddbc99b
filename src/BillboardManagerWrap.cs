/*
 * Exposes the static BillboardManager API to Lua as a library named BillboardManager, plus a
 * get/set pair for the shared static m_list. Register must run against a Lua state before scripts
 * can reach any of it. Each callback reads its arguments from the Lua stack, calls straight into
 * BillboardManager, and returns how many values it pushed back.
 */
using System;
using LuaInterface;

public class BillboardManagerWrap
{
	public BillboardManagerWrap()
	{}

	static Type classType = typeof(BillboardManager);

	/// <summary>
	/// Both arrays go to RegisterLib together, so a callback that is in neither array stays
	/// invisible to Lua even though it is defined here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("HideAll", HideAll),
			new LuaMethod("ShowAll", ShowAll),
			new LuaMethod("Create", Create),
			new LuaMethod("Clear", Clear),
			new LuaMethod("OnLateUpdate", OnLateUpdate),
			new LuaMethod("New", _CreateBillboardManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("m_list", get_m_list, set_m_list),
		};

		LuaScriptMgr.RegisterLib(L, "BillboardManager", typeof(BillboardManager), regs, fields, typeof(object));
	}

	/// <summary>
	/// Only the zero-argument constructor is bound, so calling New with any argument raises a Lua
	/// error instead of creating an instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBillboardManager(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			BillboardManager obj = new BillboardManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: BillboardManager.New");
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
	static int get_m_list(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, BillboardManager.m_list);
		return 1;
	}

	/// <summary>
	/// The new value is read from stack slot 3, after the indexed table and the key, and it
	/// replaces the one static list that every BillboardManager caller shares.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_list(IntPtr L)
	{
		BillboardManager.m_list = (System.Collections.Generic.List<Billboard>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<Billboard>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideAll(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		BillboardManager.HideAll();

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowAll(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		BillboardManager.ShowAll();

		return 0;
	}

	/// <summary>
	/// Expects exactly three values, an object, a string and a boolean in that order, and hands
	/// back the created Billboard as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.Object arg0 = LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Object));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		Billboard o = BillboardManager.Create(arg0, arg1, arg2);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		BillboardManager.Clear();

		return 0;
	}

	/// <summary>
	/// Like the other static calls here, it takes no arguments and pushes nothing, so the Lua call
	/// yields no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLateUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		BillboardManager.OnLateUpdate();

		return 0;
	}
}
