/*
 * Makes BinaryHelper usable from Lua under the name BinaryHelper. Scripts build one with New,
 * append data through Write, then pull typed values back with the Read callbacks or get the whole
 * buffer with GetBytes. Each Read callback takes the helper as its only argument and pushes one
 * converted result. New and Write pick an overload at run time by inspecting the types on the
 * stack. InnerStream is read-only because Register gives it a null setter.
 */
using System;
using LuaInterface;

public class BinaryHelperWrap
{
	public BinaryHelperWrap()
	{}

	static Type classType = typeof(BinaryHelper);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetBytes", GetBytes),
			new LuaMethod("Write", Write),
			new LuaMethod("ReadInt", ReadInt),
			new LuaMethod("ReadLong", ReadLong),
			new LuaMethod("ReadUInt", ReadUInt),
			new LuaMethod("ReadFloat", ReadFloat),
			new LuaMethod("ReadBool", ReadBool),
			new LuaMethod("ReadByte", ReadByte),
			new LuaMethod("ReadString", ReadString),
			new LuaMethod("ReadShort", ReadShort),
			new LuaMethod("ReadBytes", ReadBytes),
			new LuaMethod("New", _CreateBinaryHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("InnerStream", get_InnerStream, null),
		};

		LuaScriptMgr.RegisterLib(L, "BinaryHelper", typeof(BinaryHelper), regs, fields, typeof(object));
	}

	/// <summary>
	/// Overloads are tried in order: zero arguments, then a LuaStringBuffer, then a byte array, and
	/// the first match wins. A single argument of any other type, or more than one argument, raises
	/// a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBinaryHelper(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			BinaryHelper obj = new BinaryHelper();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(LuaStringBuffer)))
		{
			LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 1);
			BinaryHelper obj = new BinaryHelper(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(byte[])))
		{
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
			BinaryHelper obj = new BinaryHelper(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: BinaryHelper.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Fails with a Lua error when slot 1 is not a BinaryHelper, naming an unknown member for a
	/// table and a nil index otherwise.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InnerStream(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BinaryHelper obj = (BinaryHelper)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name InnerStream");
			else
				LuaDLL.luaL_error(L, "attempt to index InnerStream on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.InnerStream);
		return 1;
	}

	/// <summary>
	/// The byte array from GetBytes goes back through PushArray, the same path ReadBytes uses.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBytes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		byte[] o = obj.GetBytes();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	/// <summary>
	/// Chooses the Write overload from the type of the second stack value, checking byte array,
	/// then string, then number. The first CheckTypes that accepts both slots decides, so
	/// reordering these branches can change which overload a value reaches. In the last branch a
	/// Lua number is read with lua_tonumber and arrives as a double.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Write(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(BinaryHelper), typeof(byte[])))
		{
			BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
			obj.Write(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(BinaryHelper), typeof(string)))
		{
			BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			obj.Write(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(BinaryHelper), typeof(double)))
		{
			BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
			double arg0 = LuaDLL.lua_tonumber(L, 2);
			obj.Write(arg0);
			return 0;
		}

		// Reached when the count is not two or when no branch accepted the types.
		LuaDLL.luaL_error(L, "invalid arguments to method: BinaryHelper.Write");
		return 0;
	}

	/// <summary>
	/// Every Read callback has this shape: CheckArgsCount and GetNetObjectSelf validate the helper
	/// as the only stack value, then one result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		int o = obj.ReadInt();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		long o = obj.ReadLong();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		uint o = obj.ReadUInt();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		float o = obj.ReadFloat();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadBool(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		bool o = obj.ReadBool();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByte(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		byte o = obj.ReadByte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		string o = obj.ReadString();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		short o = obj.ReadShort();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Unlike the scalar reads, the result is pushed with PushArray.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadBytes(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BinaryHelper obj = (BinaryHelper)LuaScriptMgr.GetNetObjectSelf(L, 1, "BinaryHelper");
		byte[] o = obj.ReadBytes();
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
