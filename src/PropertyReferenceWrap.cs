/*
 * Exposes the PropertyReference class to Lua through LuaScriptMgr. Register maps Lua method names
 * and four fields to the static callbacks here and registers them under PropertyReference, with
 * object as the base type. Several callbacks stand in for overloaded C# members and choose the
 * overload by the number of Lua arguments (Convert also by their types), raising a Lua error when
 * nothing matches. Instance methods resolve the PropertyReference from slot 1 with
 * GetNetObjectSelf. Field accessors instead use GetLuaObject with a two-message error scheme:
 * unknown member for a table, nil index otherwise.
 */
using LuaInterface;

public class PropertyReferenceWrap
{
	public PropertyReferenceWrap()
	{
	}

	private static System.Type classType = typeof(PropertyReference);
	public static void Register(System.IntPtr L)
	{
		// Unlike PropertyBindingWrap, New here builds real instances. __tostring lets Lua's
		// tostring and print use the object's own text.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetPropertyType", new LuaInterface.LuaCSFunction(GetPropertyType)),
			new LuaMethod("Equals", new LuaInterface.LuaCSFunction(Equals)),
			new LuaMethod("GetHashCode", new LuaInterface.LuaCSFunction(GetHashCode)),
			new LuaMethod("Set", new LuaInterface.LuaCSFunction(Set)),
			new LuaMethod("Clear", new LuaInterface.LuaCSFunction(Clear)),
			new LuaMethod("Reset", new LuaInterface.LuaCSFunction(Reset)),
			new LuaMethod("ToString", new LuaInterface.LuaCSFunction(ToString)),
			new LuaMethod("Get", new LuaInterface.LuaCSFunction(Get)),
			new LuaMethod("Convert", new LuaInterface.LuaCSFunction(Convert)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreatePropertyReference)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
			new LuaMethod("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString)),
		};

		// isValid and isEnabled have a null setter, so Lua can read these fields but never assign
		// them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target)),
			new LuaField("name", new LuaInterface.LuaCSFunction(get_name), new LuaInterface.LuaCSFunction(set_name)),
			new LuaField("isValid", new LuaInterface.LuaCSFunction(get_isValid), null),
			new LuaField("isEnabled", new LuaInterface.LuaCSFunction(get_isEnabled), null),
		};

		LuaScriptMgr.RegisterLib(L, "PropertyReference", typeof(PropertyReference), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreatePropertyReference(System.IntPtr L)
	{
		// The argument count picks the constructor. Zero arguments give an empty reference; two
		// give a Component from slot 1 and a name from slot 2. Any other count falls through to
		// the error, so PropertyReference.New(c, s) takes the second branch and
		// PropertyReference.New(c) fails.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			PropertyReference obj = new PropertyReference();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 2)
		{
			UnityEngine.Component arg0 = (UnityEngine.Component)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Component));
			string arg1 = LuaScriptMgr.GetString(L, 2);
			PropertyReference obj = new PropertyReference(arg0,arg1);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: PropertyReference.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(System.IntPtr L) 
	{
		// A null result is reported as an unknown member when slot 1 is a table, and as a nil
		// index otherwise.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name target");
			else
				LuaDLL.luaL_error(L, "attempt to index target on a nil value");
		}

		LuaScriptMgr.Push(L, obj.target);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_name(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name name");
			else
				LuaDLL.luaL_error(L, "attempt to index name on a nil value");
		}

		LuaScriptMgr.Push(L, obj.name);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isValid(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isValid");
			else
				LuaDLL.luaL_error(L, "attempt to index isValid on a nil value");
		}

		// This field has no setter, so this getter is its only access from Lua; isEnabled below is
		// the same.
		LuaScriptMgr.Push(L, obj.isValid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isEnabled(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isEnabled");
			else
				LuaDLL.luaL_error(L, "attempt to index isEnabled on a nil value");
		}

		LuaScriptMgr.Push(L, obj.isEnabled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name target");
			else
				LuaDLL.luaL_error(L, "attempt to index target on a nil value");
		}

		// The assigned value comes from slot 3, after the object and the field name, and is
		// resolved as a Unity Component.
		obj.target = (UnityEngine.Component)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Component));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_name(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PropertyReference obj = (PropertyReference)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name name");
			else
				LuaDLL.luaL_error(L, "attempt to index name on a nil value");
		}

		// The new name is read as a string from slot 3.
		obj.name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		// Backs __tostring. Unlike the ToString method callback, it raises no error when slot 1
		// yields no object and pushes a fixed label instead.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		if (obj != null)
			LuaScriptMgr.Push(L, obj.ToString());
		else
			LuaScriptMgr.Push(L, "Table: PropertyReference");

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPropertyType(System.IntPtr L)
	{
		// Accepts only the instance and pushes the returned Type as one result.
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
        System.Type o = obj.GetPropertyType();
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Equals(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 is converted with as, so anything that is not a PropertyReference becomes null
		// instead of throwing.
		PropertyReference obj1 = LuaScriptMgr.GetVarObject(L, 1) as PropertyReference;
        object obj2 = LuaScriptMgr.GetVarObject(L, 2);
        // When slot 1 yields null, the result is true only if slot 2 also yields null. Otherwise
        // the instance's own Equals decides.
        bool o = obj1 != null ? obj1.Equals(obj2) : obj2 == null;
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetHashCode(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
        int o = obj.GetHashCode();
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Set(System.IntPtr L)
	{
		// Two arguments call Set(object) and return its bool. Three arguments call Set(Component,
		// string), which returns nothing, so that branch pushes no result: ref:Set(v) yields one
		// value, while ref:Set(comp, name) yields none.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
            object arg0 = LuaScriptMgr.GetVarObject(L, 2);
            bool o = obj.Set(arg0);
            LuaScriptMgr.Push(L, o);
            return 1;
		}
		else if (count == 3)
		{
			PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
            UnityEngine.Component arg0 = (UnityEngine.Component)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Component));
            string arg1 = LuaScriptMgr.GetLuaString(L, 3);
            obj.Set(arg0,arg1);
            return 0;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: PropertyReference.Set");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		// Takes only the instance and returns nothing to Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
        obj.Clear();
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		// Same shape as Clear: one argument, no results.
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
        obj.Reset();
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ToString(System.IntPtr L)
	{
		// One argument calls the instance ToString. Two arguments call the static
		// ToString(Component, string), which needs no instance, so
		// PropertyReference.ToString(comp, name) works as a plain function.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
            string o = obj.ToString();
            LuaScriptMgr.Push(L, o);
            return 1;
		}
		else if (count == 2)
		{
			UnityEngine.Component arg0 = (UnityEngine.Component)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Component));
            string arg1 = LuaScriptMgr.GetLuaString(L, 2);
            string o = PropertyReference.ToString(arg0,arg1);
            LuaScriptMgr.Push(L, o);
            return 1;
		}
        LuaDLL.luaL_error(L, "invalid arguments to method: PropertyReference.ToString");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Get(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PropertyReference obj = (PropertyReference)LuaScriptMgr.GetNetObjectSelf(L, 1, "PropertyReference");
        object o = obj.Get();
        // PushVarObject is used because Get returns an untyped object, whose Lua form follows its
        // runtime type.
        LuaScriptMgr.PushVarObject(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Convert(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The Type/Type test comes before the broader object/Type test, so a pair of types reaches
		// Convert(Type, Type). Both two-argument branches return one bool.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(System.Type), typeof(System.Type)))
		{
			System.Type arg0 = LuaScriptMgr.GetTypeObject(L, 1);
            System.Type arg1 = LuaScriptMgr.GetTypeObject(L, 2);
            bool o = PropertyReference.Convert(arg0,arg1);
            LuaScriptMgr.Push(L, o);
            return 1;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(object), typeof(System.Type)))
		{
			object arg0 = LuaScriptMgr.GetVarObject(L, 1);
            System.Type arg1 = LuaScriptMgr.GetTypeObject(L, 2);
            bool o = PropertyReference.Convert(arg0,arg1);
            LuaScriptMgr.Push(L, o);
            return 1;
		}
		else if (count == 3)
		{
			// With three arguments, Convert takes the value by ref and may replace it. The
			// callback therefore returns two results, the bool first and then arg0 as it stands
			// after the call, as in local ok, v = PropertyReference.Convert(x, t1, t2).
			object arg0 = LuaScriptMgr.GetNetObject(L, 1, typeof(object));
            System.Type arg1 = LuaScriptMgr.GetTypeObject(L, 2);
            System.Type arg2 = LuaScriptMgr.GetTypeObject(L, 3);
            bool o = PropertyReference.Convert(ref arg0,arg1,arg2);
            LuaScriptMgr.Push(L, o);
            LuaScriptMgr.PushVarObject(L, arg0);
            return 2;
		}
        // Reached for any count other than two or three, or for a two-argument call that fails
        // both type checks.
        LuaDLL.luaL_error(L, "invalid arguments to method: PropertyReference.Convert");
		return 0;
	}
}
