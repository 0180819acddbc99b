/*
 * Exposes the PropertyBinding component to Lua through LuaScriptMgr: Register builds a table of
 * method callbacks and a table of field getter/setter pairs and passes both to RegisterLib under
 * the name PropertyBinding. Each callback receives the Lua state pointer, reads its arguments from
 * the Lua stack, works on the PropertyBinding resolved from slot 1 and returns how many values it
 * pushed back. All field accessors follow one pattern: resolve the object, raise a Lua error if it
 * cannot be resolved, then read or write one member. Register must run before Lua code uses any of
 * these names.
 */
using LuaInterface;

public class PropertyBindingWrap
{
	public PropertyBindingWrap()
	{
	}

	/// <summary>
	/// Cached once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	private static System.Type classType = typeof(PropertyBinding);
	public static void Register(System.IntPtr L)
	{
		// Maps Lua-visible method names to the static callbacks below. "New" is bound to a
		// callback that only raises an error, and "__eq" makes Lua's == compare the underlying
		// objects.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("UpdateTarget", new LuaInterface.LuaCSFunction(UpdateTarget)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreatePropertyBinding)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
			new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq)),
		};

		// Each field pairs a getter with a setter, so all five members can be both read and
		// assigned from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("source", new LuaInterface.LuaCSFunction(get_source), new LuaInterface.LuaCSFunction(set_source)),
			new LuaField("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target)),
			new LuaField("direction", new LuaInterface.LuaCSFunction(get_direction), new LuaInterface.LuaCSFunction(set_direction)),
			new LuaField("update", new LuaInterface.LuaCSFunction(get_update), new LuaInterface.LuaCSFunction(set_update)),
			new LuaField("editMode", new LuaInterface.LuaCSFunction(get_editMode), new LuaInterface.LuaCSFunction(set_editMode)),
		};

		// MonoBehaviour is passed as the base type argument, next to the PropertyBinding type
		// itself.
		LuaScriptMgr.RegisterLib(L, "PropertyBinding", typeof(PropertyBinding), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePropertyBinding(System.IntPtr L)
	{
		// Every call to PropertyBinding.New from Lua ends in this error, so this wrapper gives Lua
		// no way to construct an instance.
		LuaInterface.LuaDLL.luaL_error(L, "PropertyBinding class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Pushes exactly one value, the cached Type, so the return count is 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_source(System.IntPtr L) 
	{
		// Slot 1 holds the object being indexed. The cast throws if the mapped object is of
		// another type, while null passes the cast and is handled below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// If slot 1 is a table that maps to no object, the member lookup itself failed and the
			// message names an unknown member. Any other type is reported as indexing a nil value.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name source");
			else
				LuaDLL.luaL_error(L, "attempt to index source on a nil value");
		}

		// source and target are pushed with PushObject, while direction, update and editMode go
		// through Push overloads.
		LuaScriptMgr.PushObject(L, obj.source);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name target");
			else
				LuaDLL.luaL_error(L, "attempt to index target on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.target);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_direction(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name direction");
			else
				LuaDLL.luaL_error(L, "attempt to index direction on a nil value");
		}

		LuaScriptMgr.Push(L, obj.direction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_update(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name update");
			else
				LuaDLL.luaL_error(L, "attempt to index update on a nil value");
		}

		LuaScriptMgr.Push(L, obj.update);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_editMode(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name editMode");
			else
				LuaDLL.luaL_error(L, "attempt to index editMode on a nil value");
		}

		LuaScriptMgr.Push(L, obj.editMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_source(System.IntPtr L) 
	{
		// Setters resolve the object in slot 1 the same way as the getters and report the same two
		// errors.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name source");
			else
				LuaDLL.luaL_error(L, "attempt to index source on a nil value");
		}

		// The new value is read from slot 3, after the object in slot 1 and the field name in slot
		// 2. It is fetched as a PropertyReference, and nothing is pushed back, so the callback
		// returns 0.
		obj.source = (PropertyReference)LuaScriptMgr.GetNetObject(L, 3, typeof(PropertyReference));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name target");
			else
				LuaDLL.luaL_error(L, "attempt to index target on a nil value");
		}

		obj.target = (PropertyReference)LuaScriptMgr.GetNetObject(L, 3, typeof(PropertyReference));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_direction(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name direction");
			else
				LuaDLL.luaL_error(L, "attempt to index direction on a nil value");
		}

		// The value is fetched through GetNetObject with PropertyBinding.Direction as the expected
		// type, then cast.
		obj.direction = (PropertyBinding.Direction)LuaScriptMgr.GetNetObject(L, 3, typeof(PropertyBinding.Direction));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_update(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name update");
			else
				LuaDLL.luaL_error(L, "attempt to index update on a nil value");
		}

		obj.update = (PropertyBinding.UpdateCondition)LuaScriptMgr.GetNetObject(L, 3, typeof(PropertyBinding.UpdateCondition));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_editMode(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyBinding obj = (PropertyBinding)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name editMode");
			else
				LuaDLL.luaL_error(L, "attempt to index editMode on a nil value");
		}

		// editMode is read as a Lua boolean rather than through GetNetObject.
		obj.editMode = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateTarget(System.IntPtr L)
	{
		// Only one argument, the instance, is accepted. It is resolved with the Unity-object form
		// of the self lookup rather than the plain .NET one.
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyBinding obj = (PropertyBinding)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PropertyBinding");
        obj.UpdateTarget();
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		// Backs the __eq metamethod registered above.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null through as, so two such values
		// compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Both operands are statically UnityEngine.Object, so that type's == operator is applied
        // rather than plain reference equality.
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
	}
}
