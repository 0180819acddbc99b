/*
 * Exposes the BattleEventCallback component to Lua scripts. Register hands
 * LuaScriptMgr.RegisterLib a table of method callbacks and property accessors under the Lua name
 * "BattleEventCallback", with MonoBehaviour as the base type, so Register must run before any
 * script uses that name. Each callback reads its arguments from the Lua stack at L, where index 1
 * holds the receiver. It calls the matching member on the component, pushes any result, and
 * returns how many values it pushed. The only shared state is the cached classType.
 */
using System;
using LuaInterface;

public class BattleEventCallbackWrap
{
	/// <summary>
	/// Cached once and pushed as-is by GetClassType, so every call hands Lua the same Type object.
	/// </summary>
	private static Type classType = typeof(BattleEventCallback);

	public static void Register(IntPtr L)
	{
		// Left-hand strings are the names Lua code calls. "New" maps to a handler that only raises
		// an error, and "__eq" installs the equality metamethod.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Distance", Distance),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("StopMove", StopMove),
			new LuaMethod("SetOnArrival", SetOnArrival),
			new LuaMethod("SetLuaObj", SetLuaObj),
			new LuaMethod("ReleaseLua", ReleaseLua),
			new LuaMethod("SetOnEffect", SetOnEffect),
			new LuaMethod("SetOnLaunch", SetOnLaunch),
			new LuaMethod("SetOnAttack", SetOnAttack),
			new LuaMethod("SetOnAttackFinished", SetOnAttackFinished),
			new LuaMethod("SetOnSkillBegin", SetOnSkillBegin),
			new LuaMethod("SetOnSkillEnd", SetOnSkillEnd),
			new LuaMethod("SetOnSkillFinished", SetOnSkillFinished),
			new LuaMethod("SetOnAOELaunch", SetOnAOELaunch),
			new LuaMethod("SetOnRush", SetOnRush),
			new LuaMethod("SetOnShake", SetOnShake),
			new LuaMethod("SetOnLink", SetOnLink),
			new LuaMethod("SetonRadialBlur", SetonRadialBlur),
			new LuaMethod("SetOffRadialBlur", SetOffRadialBlur),
			new LuaMethod("New", _CreateBattleEventCallback),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter and a setter for one member. MaterialList has a null setter,
		// so Lua can read it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("MoveTargetPos", get_MoveTargetPos, set_MoveTargetPos),
			new LuaField("MoveTargetTrans", get_MoveTargetTrans, set_MoveTargetTrans),
			new LuaField("IsMoving", get_IsMoving, set_IsMoving),
			new LuaField("m_luaObj", get_m_luaObj, set_m_luaObj),
			new LuaField("MaterialList", get_MaterialList, null),
		};

		// The receiver type and MonoBehaviour are passed together with both tables, so the library
		// is bound to that C# type and its base.
		LuaScriptMgr.RegisterLib(L, "BattleEventCallback", typeof(BattleEventCallback), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateBattleEventCallback(IntPtr L)
	{
		// luaL_error unwinds the Lua call and does not return, so Lua code cannot construct this
		// component.
		LuaDLL.luaL_error(L, "BattleEventCallback class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// One value is pushed, so the return count is 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MoveTargetPos(IntPtr L)
	{
		// Index 1 is the object being indexed; a missing or non-component value casts to null
		// here.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			// The Lua type of the receiver only chooses which error text to raise. Because
			// luaL_error does not return, the member access below never runs on a null object.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table receiver means a Lua-side object was indexed for a member it lacks.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveTargetPos");
			}
			else
			{
				// Any other non-component receiver, such as nil, gets the nil-index message.
				LuaDLL.luaL_error(L, "attempt to index MoveTargetPos on a nil value");
			}
		}

		// The Vector3 value is pushed as the single result.
		LuaScriptMgr.Push(L, obj.MoveTargetPos);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MoveTargetTrans(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveTargetTrans");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MoveTargetTrans on a nil value");
			}
		}

		// The cast makes the Push call resolve for a UnityEngine.Object, so the Transform reaches
		// Lua as a Unity object.
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj.MoveTargetTrans);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsMoving(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsMoving");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsMoving on a nil value");
			}
		}

		// Pushes the bool, which becomes a Lua boolean.
		LuaScriptMgr.Push(L, obj.IsMoving);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_luaObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_luaObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_luaObj on a nil value");
			}
		}

		// Hands back the stored Lua table reference, or whatever the component holds.
		LuaScriptMgr.Push(L, obj.m_luaObj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MaterialList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MaterialList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MaterialList on a nil value");
			}
		}

		// PushArray carries the array across as one Lua value, so the count stays 1 whatever its
		// length.
		LuaScriptMgr.PushArray(L, obj.MaterialList);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_MoveTargetPos(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveTargetPos");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MoveTargetPos on a nil value");
			}
		}

		// Setters read the new value from index 3 because a field assignment arrives as object,
		// key, value. The key at index 2 is not used.
		obj.MoveTargetPos = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_MoveTargetTrans(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MoveTargetTrans");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MoveTargetTrans on a nil value");
			}
		}

		// GetUnityObject is given the Transform type, so the value at index 3 is fetched as a
		// Transform before being stored.
		obj.MoveTargetTrans = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsMoving(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsMoving");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsMoving on a nil value");
			}
		}

		// Index 3 is read with GetBoolean, so the assigned Lua value becomes a C# bool.
		obj.IsMoving = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_luaObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BattleEventCallback obj = (BattleEventCallback)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name m_luaObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index m_luaObj on a nil value");
			}
		}

		// The value at index 3 is read with GetLuaTable. SetLuaObj and ReleaseLua also work on
		// this member through the component's own methods.
		obj.m_luaObj = LuaScriptMgr.GetLuaTable(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Distance(IntPtr L)
	{
		// Exactly two arguments are accepted: the receiver and the Transform to measure against.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf receives the class name, which it can use when reporting a bad
		// receiver.
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		// The float result is pushed as a Lua number.
		float o = obj.Distance(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MoveTo(IntPtr L)
	{
		// MoveTo has two C# overloads, so the handler picks one from the argument count and the
		// Lua types present.
		int count = LuaDLL.lua_gettop(L);

		// First shape: receiver, Transform, number. With Lua call cb:MoveTo(someTransform, 2), the
		// stack holds 3 values and this branch runs.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(BattleEventCallback), typeof(UnityEngine.Transform), typeof(float)))
		{
			BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
			// The types were already confirmed by CheckTypes, so a plain fetch and cast is enough
			// here.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetLuaObject(L, 2);
			// lua_tonumber yields a double, which is narrowed to the float the overload takes.
			float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			obj.MoveTo(arg0, arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(BattleEventCallback), typeof(LuaTable), typeof(float)))
		{
			BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
			// Second shape: a Lua table at index 2 is read as a Vector3, so scripts can move
			// toward a position instead of a Transform.
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			obj.MoveTo(arg0, arg1);
			return 0;
		}
		else
		{
			// Any other call is rejected here, such as a 2-argument call or a string in place of
			// the target.
			LuaDLL.luaL_error(L, "invalid arguments to method: BattleEventCallback.MoveTo");
		}

		// Not reached in practice, since luaL_error does not return.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopMove(IntPtr L)
	{
		// Only the receiver is expected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		obj.StopMove();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnArrival(IntPtr L)
	{
		// The Lua function at index 2 is passed to the component. The remaining Set* handlers
		// below follow this same pattern with two arguments, receiver plus function.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnArrival(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLuaObj(IntPtr L)
	{
		// Unlike the Set* callback handlers, this one takes a table rather than a function at
		// index 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.SetLuaObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReleaseLua(IntPtr L)
	{
		// Takes only the receiver and calls the component's ReleaseLua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		obj.ReleaseLua();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnEffect(IntPtr L)
	{
		// Same shape as SetOnArrival; only the component method receiving the function differs.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnEffect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnLaunch(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnLaunch(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnAttack(IntPtr L)
	{
		// Same two-argument check as the other callback setters.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnAttack(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnAttackFinished(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnAttackFinished(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnSkillBegin(IntPtr L)
	{
		// Handler for the skill-begin callback, with the same argument layout.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnSkillBegin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnSkillEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnSkillEnd(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnSkillFinished(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnSkillFinished(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnAOELaunch(IntPtr L)
	{
		// Handler for the AOE-launch callback, with the same two-argument layout.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnAOELaunch(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnRush(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnRush(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnShake(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnShake(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOnLink(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOnLink(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetonRadialBlur(IntPtr L)
	{
		// The Lua-side name matches the mixed casing in the registration table, so scripts must
		// call SetonRadialBlur exactly.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetonRadialBlur(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetOffRadialBlur(IntPtr L)
	{
		// Takes the same receiver-plus-function arguments as SetonRadialBlur.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BattleEventCallback obj = (BattleEventCallback)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BattleEventCallback");
		LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
		obj.SetOffRadialBlur(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		// Called by Lua for the == operator on two values of this library.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast turns any non-Unity value into null, so two non-Unity operands compare
		// equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This is UnityEngine.Object's overloaded ==, so a destroyed component compares equal to
		// null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
