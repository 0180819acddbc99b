/*
 * Binds the GuildActor component to Lua scripts. Register must run before scripts use the
 * "GuildActor" table. It pairs Lua names with static callbacks and registers them with
 * MonoBehaviour as the base type. Each callback reads its arguments from the Lua stack at L and
 * returns how many values it pushed back.
 */
using System;
using LuaInterface;

public class GuildActorWrap
{
	public GuildActorWrap()
	{
	}

	private static System.Type classType = typeof(GuildActor);

	public static void Register(IntPtr L)
	{
		// "__eq" is the metamethod Lua uses for == on two userdata values.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateGuildActor),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// A null setter makes the four state fields read-only from Lua; only scenePosArray can be
		// assigned.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("STATE_IDLE", get_STATE_IDLE, null),
			new LuaField("STATE_RELAX", get_STATE_RELAX, null),
			new LuaField("STATE_RUN", get_STATE_RUN, null),
			new LuaField("STATE_SWITCH_TIME", get_STATE_SWITCH_TIME, null),
			new LuaField("scenePosArray", get_scenePosArray, set_scenePosArray),
		};

		LuaScriptMgr.RegisterLib(L, "GuildActor", typeof(GuildActor), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGuildActor(IntPtr L)
	{
		// Lua cannot create a GuildActor through this table, so calling "New" always raises a Lua
		// error.
		LuaDLL.luaL_error(L, "GuildActor class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_STATE_IDLE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GuildActor.STATE_IDLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_STATE_RELAX(IntPtr L)
	{
		LuaScriptMgr.Push(L, GuildActor.STATE_RELAX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_STATE_RUN(IntPtr L)
	{
		LuaScriptMgr.Push(L, GuildActor.STATE_RUN);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_STATE_SWITCH_TIME(IntPtr L)
	{
		LuaScriptMgr.Push(L, GuildActor.STATE_SWITCH_TIME);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scenePosArray(IntPtr L)
	{
        // Index 1 is the instance the field was read from, as in actor.scenePosArray.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GuildActor obj = (GuildActor)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            // A plain table at index 1 means Lua looked up a name it did not find, rather than
            // reading from a missing instance, so the two cases get different messages.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name scenePosArray");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index scenePosArray on a nil value");
            }
        }
        // luaL_error does not return normally, so obj is not null when this line runs.
        LuaScriptMgr.PushArray(L, obj.scenePosArray);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scenePosArray(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        GuildActor obj = (GuildActor)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name scenePosArray");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index scenePosArray on a nil value");
            }
        }
        // In an assignment, index 2 holds the field name, so the new value is read from index 3.
        obj.scenePosArray = LuaScriptMgr.GetArrayObject<UnityEngine.Vector3>(L, 3);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
        // Casting to UnityEngine.Object makes == use Unity's comparison, and any value that is not
        // a Unity object becomes null.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
    }

}
