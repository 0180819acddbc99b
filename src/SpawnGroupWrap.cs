/*
 * Exposes the SpawnGroup component to Lua scripts through LuaInterface: Register builds a table of
 * callable methods and a table of named fields, then hands both to LuaScriptMgr.RegisterLib under
 * the Lua name "SpawnGroup" with MonoBehaviour as the base type. Every field getter and setter
 * follows one shape: read the target object from Lua stack index 1, raise a Lua error when it is
 * not a SpawnGroup instance, then push or assign the member. Getters return 1 to tell Lua one
 * value was pushed; setters return 0. Scripts cannot construct instances, because "New" only
 * raises an error.
 */
using System;
using LuaInterface;

public class SpawnGroupWrap
{
	/// <summary>
	/// Held once so GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(SpawnGroup);

	public static void Register(IntPtr L)
	{
		// The string in each entry is the name a script uses; "__eq" is installed as the Lua
		// equality metamethod, so comparing two wrapped SpawnGroup values with == in Lua runs
		// Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetAnimLength", GetAnimLength),
			new LuaMethod("New", _CreateSpawnGroup),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua-visible member name with its getter and setter, so reading
		// obj.camerax in Lua runs get_camerax and assigning it runs set_camerax; a name missing
		// here is not reachable from Lua through this table.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Next", get_Next, set_Next),
			new LuaField("Anim", get_Anim, set_Anim),
			new LuaField("Name", get_Name, set_Name),
			new LuaField("HeroPosition", get_HeroPosition, set_HeroPosition),
			new LuaField("Iffollow", get_Iffollow, set_Iffollow),
			new LuaField("camerax", get_camerax, set_camerax),
			new LuaField("cameray", get_cameray, set_cameray),
			new LuaField("cameraz", get_cameraz, set_cameraz),
			new LuaField("rotationx", get_rotationx, set_rotationx),
			new LuaField("rotationy", get_rotationy, set_rotationy),
			new LuaField("rotationz", get_rotationz, set_rotationz),
		};

		// The final argument passes MonoBehaviour as the base type for the registered "SpawnGroup"
		// library.
		LuaScriptMgr.RegisterLib(L, "SpawnGroup", typeof(SpawnGroup), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSpawnGroup(IntPtr L)
	{
		// Any call to SpawnGroup.New from Lua ends in this error; the return value only satisfies
		// the delegate signature.
		LuaDLL.luaL_error(L, "SpawnGroup class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One result on the stack, hence the return of 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Next(IntPtr L)
	{
		// For a field read, Lua places the indexed value at stack index 1; the cast succeeds for
		// null or a SpawnGroup.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			// The message depends on what was indexed: a plain Lua table gets "unknown member
			// name", while nil or any other non-table value gets the "nil value" message.
			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Next");
			else
				LuaDLL.luaL_error(L, "attempt to index Next on a nil value");
		}

		// Pushes the referenced SpawnGroup, which may be another SpawnGroup in a chain; returning
		// 1 tells Lua that exactly one value is the result of the field read.
		LuaScriptMgr.Push(L, obj.Next);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Anim(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Anim");
			else
				LuaDLL.luaL_error(L, "attempt to index Anim on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Anim);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Name(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Name");
			else
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Name);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeroPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name HeroPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index HeroPosition on a nil value");
		}

		// Pushes the Transform reference held in HeroPosition.
		LuaScriptMgr.Push(L, obj.HeroPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Iffollow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Iffollow");
			else
				LuaDLL.luaL_error(L, "attempt to index Iffollow on a nil value");
		}

		// Iffollow is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.Iffollow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_camerax(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name camerax");
			else
				LuaDLL.luaL_error(L, "attempt to index camerax on a nil value");
		}

		// The float field is pushed as a Lua number.
		LuaScriptMgr.Push(L, obj.camerax);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cameray(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cameray");
			else
				LuaDLL.luaL_error(L, "attempt to index cameray on a nil value");
		}

		LuaScriptMgr.Push(L, obj.cameray);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cameraz(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cameraz");
			else
				LuaDLL.luaL_error(L, "attempt to index cameraz on a nil value");
		}

		LuaScriptMgr.Push(L, obj.cameraz);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationx(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationx");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationx on a nil value");
		}

		LuaScriptMgr.Push(L, obj.rotationx);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationy");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationy on a nil value");
		}

		LuaScriptMgr.Push(L, obj.rotationy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationz(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationz");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationz on a nil value");
		}

		LuaScriptMgr.Push(L, obj.rotationz);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Next(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Next");
			else
				LuaDLL.luaL_error(L, "attempt to index Next on a nil value");
		}

		// For a field write, the stack holds object, key and value at indexes 1, 2 and 3, so the
		// new value is read from index 3 and converted to a SpawnGroup before assignment;
		// returning 0 means nothing is pushed back.
		obj.Next = (SpawnGroup)LuaScriptMgr.GetUnityObject(L, 3, typeof(SpawnGroup));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Anim(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Anim");
			else
				LuaDLL.luaL_error(L, "attempt to index Anim on a nil value");
		}

		// The value at index 3 is requested as a UnityEngine.Animation and cast to that type.
		obj.Anim = (UnityEngine.Animation)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Animation));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Name(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Name");
			else
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
		}

		// The string for Name comes from stack index 3.
		obj.Name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HeroPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name HeroPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index HeroPosition on a nil value");
		}

		obj.HeroPosition = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Iffollow(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Iffollow");
			else
				LuaDLL.luaL_error(L, "attempt to index Iffollow on a nil value");
		}

		// Iffollow takes the value at index 3 read as a boolean.
		obj.Iffollow = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_camerax(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name camerax");
			else
				LuaDLL.luaL_error(L, "attempt to index camerax on a nil value");
		}

		// GetNumber yields a double, and the cast narrows it to float, so a script value such as
		// 0.1 is stored as the nearest float rather than the exact double.
		obj.camerax = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cameray(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cameray");
			else
				LuaDLL.luaL_error(L, "attempt to index cameray on a nil value");
		}

		obj.cameray = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cameraz(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name cameraz");
			else
				LuaDLL.luaL_error(L, "attempt to index cameraz on a nil value");
		}

		obj.cameraz = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationx(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationx");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationx on a nil value");
		}

		obj.rotationx = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationy");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationy on a nil value");
		}

		obj.rotationy = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationz(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SpawnGroup obj = (SpawnGroup)o;

		if (obj == null)
		{
			LuaTypes argType = LuaDLL.lua_type(L, 1);

			if (argType == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rotationz");
			else
				LuaDLL.luaL_error(L, "attempt to index rotationz on a nil value");
		}

		obj.rotationz = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimLength(IntPtr L)
	{
		// Exactly one argument is required: the SpawnGroup itself, as passed by a colon call such
		// as group:GetAnimLength().
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Fetches index 1 as the "SpawnGroup" self object; the float result of GetAnimLength is
		// then pushed as one Lua number.
		SpawnGroup obj = (SpawnGroup)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SpawnGroup");
		float o = obj.GetAnimLength();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" conversion turns any value that is not a UnityEngine.Object into null, so such
		// values reach the comparison as null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands are typed UnityEngine.Object, so Unity's overloaded == decides the result;
		// two values that both converted to null compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
