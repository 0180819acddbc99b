/*
 * Exposes ByteReader to Lua as a library named ByteReader. Register lists each bound method and
 * the canRead field, then hands them to LuaScriptMgr.RegisterLib with object as the base type.
 * Each callback reads its arguments off the Lua stack, calls the matching ByteReader member,
 * pushes at most one result and returns how many values it pushed. Instance methods take the
 * ByteReader itself in stack slot 1, so Lua calls them with colon syntax. Open and New take their
 * arguments from slot 1 with no instance.
 */
using LuaInterface;

public class ByteReaderWrap
{
	public ByteReaderWrap()
	{
	}

	private static System.Type classType = typeof(ByteReader);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Open", Open),
			new LuaMethod("ReadLine", ReadLine),
			new LuaMethod("ReadDictionary", ReadDictionary),
			new LuaMethod("ReadCSV", ReadCSV),
			new LuaMethod("New", _CreateByteReader),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("canRead", get_canRead, null),
		};

		LuaScriptMgr.RegisterLib(L, "ByteReader", typeof(ByteReader), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateByteReader(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Overloads are chosen by argument type: a TextAsset is tried before a byte array, and any
		// other count or type falls through to luaL_error.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.TextAsset)))
		{
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.TextAsset));
			ByteReader obj = new ByteReader(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(byte[])))
		{
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
			ByteReader obj = new ByteReader(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: ByteReader.New");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_canRead(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ByteReader obj = (ByteReader)o;

		// When slot 1 yields no ByteReader, the error text tells a Lua table (unknown member)
		// apart from any other value (indexing nil).
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name canRead");
			else
				LuaDLL.luaL_error(L, "attempt to index canRead on a nil value");
		}

		LuaScriptMgr.Push(L, obj.canRead);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Open(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		ByteReader o = ByteReader.Open(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReadLine(System.IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The count includes the ByteReader itself, so 1 selects ReadLine() and 2 selects
		// ReadLine(bool) with the flag taken from slot 2.
		if (count == 1)
		{
			ByteReader obj = (ByteReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "ByteReader");
			System.String o = obj.ReadLine();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			ByteReader obj = (ByteReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "ByteReader");
			System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
			System.String o = obj.ReadLine(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: ByteReader.ReadLine");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReadDictionary(System.IntPtr L)
	{
		// Exactly one stack value, the ByteReader itself, is expected here.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ByteReader obj = (ByteReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "ByteReader");
		System.Collections.Generic.Dictionary<string, string> o = obj.ReadDictionary();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReadCSV(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ByteReader obj = (ByteReader)LuaScriptMgr.GetNetObjectSelf(L, 1, "ByteReader");
		BetterList<string> o = obj.ReadCSV();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
