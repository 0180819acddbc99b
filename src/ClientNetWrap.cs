/*
 * Exposes the ClientNet class to Lua scripts through the LuaInterface binding layer. Register
 * builds tables of method callbacks and property accessors and passes them to
 * LuaScriptMgr.RegisterLib under the Lua name "ClientNet". Each callback reads its arguments from
 * the Lua stack, converts them to C# types, calls the matching ClientNet member, and returns how
 * many values it pushed back. Instance methods expect the object itself at stack index 1, so Lua
 * calls them with colon syntax. Lua code can only reach these members after Register has run for
 * that state.
 */
using LuaInterface;

public class ClientNetWrap
{
	public ClientNetWrap()
	{
	}

	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua.
	/// </summary>
	static System.Type classType = typeof(ClientNet);

	public static void Register(System.IntPtr L)
	{

		// Each entry maps a Lua-visible name to a static callback, so "New" in Lua runs
		// _CreateClientNet.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("Init", Init),
			new LuaMethod("SetServerInfo", SetServerInfo),
			new LuaMethod("OnFixedUpdate", OnFixedUpdate),
			new LuaMethod("PushPacket", PushPacket),
			new LuaMethod("CheckNetState", CheckNetState),
			new LuaMethod("Send", Send),
			new LuaMethod("SendCacheMsg", SendCacheMsg),
			new LuaMethod("RemoveCacheMsg", RemoveCacheMsg),
			new LuaMethod("ClearCacheMsg", ClearCacheMsg),
			new LuaMethod("OnNetConnected", OnNetConnected),
			new LuaMethod("OnNetConnectFail", OnNetConnectFail),
			new LuaMethod("OnNetDisconnect", OnNetDisconnect),
			new LuaMethod("OnNetClosed", OnNetClosed),
			new LuaMethod("Connect", Connect),
			new LuaMethod("Close", Close),
			new LuaMethod("New", _CreateClientNet),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Instance and LuaObj have a null setter, so Lua can only read them, while LuaFile can be
		// both read and written.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("LuaFile", get_LuaFile, set_LuaFile),
			new LuaField("Instance", get_Instance, null),
			new LuaField("LuaObj", get_LuaObj, null),
		};

		LuaScriptMgr.RegisterLib(L, "ClientNet", typeof(ClientNet), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateClientNet(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments passed, so ClientNet.New() yields one new
		// object while ClientNet.New(x) raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			ClientNet obj = new ClientNet();
			LuaScriptMgr.PushObject(L, obj);
			// The return value tells Lua how many results were pushed, here the single new object.
			return 1;
		}
		else
		{
			// In the standard Lua C API luaL_error does not return normally, so the trailing
			// return 0 is not reached through this branch.
			LuaDLL.luaL_error(L, "invalid arguments to method: ClientNet.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LuaFile(System.IntPtr L)
	{
		// Index 1 holds the object being indexed; if it is not a ClientNet, the error message
		// depends on whether a plain table or some other value was used.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ClientNet obj = (ClientNet)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LuaFile");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LuaFile on a nil value");
			}
		}

		// With a null obj the error above has already left this function, so this dereference only
		// runs for a valid object.
		LuaScriptMgr.Push(L, obj.LuaFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		// Instance is static, so nothing is read from the stack before pushing it.
		LuaScriptMgr.PushObject(L, ClientNet.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LuaObj(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ClientNet obj = (ClientNet)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LuaObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LuaObj on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LuaObj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LuaFile(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ClientNet obj = (ClientNet)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LuaFile");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LuaFile on a nil value");
			}
		}

		// A Lua field assignment passes object, key and value, so the new string sits at index 3.
		obj.LuaFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		// The expected count includes self, so 1 means the method takes no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetServerInfo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Lua numbers arrive as doubles and the cast to int drops the fraction, so a port of
		// 8080.7 becomes 8080.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SetServerInfo(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFixedUpdate(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.OnFixedUpdate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PushPacket(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		// The second argument must be a MsgInfo object, looked up by its type.
		MsgInfo arg0 = (MsgInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(MsgInfo));
		obj.PushPacket(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckNetState(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		bool o = obj.CheckNetState();
		// The boolean result is pushed and counted as one return value.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 2);
		// The numeric argument is narrowed to short before the call, so fractional values are
		// truncated.
		short arg1 = (short)LuaScriptMgr.GetNumber(L, 3);
		obj.Send(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendCacheMsg(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.SendCacheMsg();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveCacheMsg(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		// The argument is narrowed to short here as well, in the same way as the short value
		// passed to Send.
		short arg0 = (short)LuaScriptMgr.GetNumber(L, 2);
		obj.RemoveCacheMsg(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCacheMsg(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.ClearCacheMsg();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnNetConnected(System.IntPtr L)
	{
		// These connection callbacks take only self, so Lua can trigger the same handlers the
		// network code uses.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.OnNetConnected();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnNetConnectFail(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.OnNetConnectFail();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnNetDisconnect(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.OnNetDisconnect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnNetClosed(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.OnNetClosed();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.Connect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(System.IntPtr L)
	{
		// Close follows the same pattern as Connect: self is validated at index 1 and nothing is
		// returned to Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ClientNet obj = (ClientNet)LuaScriptMgr.GetNetObjectSelf(L, 1, "ClientNet");
		obj.Close();
		return 0;
	}
}
