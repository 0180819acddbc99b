/*
 * Binds the GameRole class into Lua the same way. Register passes RegisterLib a New constructor, a
 * GetClassType function and ten read-write fields, and ties each field to a getter and setter
 * callback defined here. Getters take the object from stack slot 1 and push one member. Setters
 * take the object from slot 1 and the incoming value from slot 3, convert the value to the
 * member's C# type, assign it, and pass the object back to slot 1. Values arrive either as strings
 * (Name, CreateTime, LastLoginTime) or as numbers cast to uint or, for FeaturesPtr, to a
 * pointer-sized integer.
 */
using LuaInterface;

public class GameRoleWrap {
	public GameRoleWrap() {
		
	}
	
	/// <summary>
	/// Static Type for GameRole that GetClassType pushes on every call.
	/// </summary>
	private static System.Type classType = typeof(GameRole);
	
	/// <summary>
	/// Lua names come from the strings in the entries below, not from the C# member names, so both
	/// must be changed together to keep script access working.
	/// </summary>
	public static void Register(System.IntPtr L) {
		LuaMethod[] regs = new LuaMethod[]{
		new LuaMethod("New", _CreateGameRole),
		new LuaMethod("GetClassType", GetClassType),
		};
		
		// Ten fields, each with both a getter and a setter, so none is read-only from Lua. Each
		// field's name string also appears in that accessor's two error messages.
		LuaField[] fields = new LuaField[]{
		new LuaField("ID", get_ID, set_ID),
		new LuaField("Name", get_Name, set_Name),
		new LuaField("Type", get_Type, set_Type),
		new LuaField("Level", get_Level, set_Level),
		new LuaField("VIP", get_VIP, set_VIP),
		new LuaField("CreateTime", get_CreateTime, set_CreateTime),
		new LuaField("LastLoginTime", get_LastLoginTime, set_LastLoginTime),
		new LuaField("OwnerGroupID", get_OwnerGroupID, set_OwnerGroupID),
		new LuaField("LastGroupID", get_LastGroupID, set_LastGroupID),
		new LuaField("FeaturesPtr", get_FeaturesPtr, set_FeaturesPtr),
		};
		
		// Registers the library as GameRole with its System.Type, the two functions and the ten
		// fields.
		LuaScriptMgr.RegisterLib(L, "GameRole", typeof(GameRole), regs, fields, null);
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameRole(System.IntPtr L) {
		// New takes zero arguments, so GameRole.New(1) fails here before any object is built.
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The new object is pushed through PushValue, and the 1 returned tells Lua that one value
		// was left on the stack.
		LuaScriptMgr.PushValue(L, new GameRole());
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		// Pushes the cached Type; this function reads no arguments from the stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ID(System.IntPtr L) {	
		// Looks up the C# object behind stack slot 1; a null result triggers the guard below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		// For example, indexing a plain Lua table through this getter gives 'unknown member name
		// ID', and indexing nil gives 'attempt to index ID on a nil value'. Any other non-table
		// value also gets the second message.
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}
		
		// From here the receiver is treated as GameRole; the getter pushes its ID and returns 1 to
		// report one result.
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.ID);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Name(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Name");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.Name);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Type(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Type");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.Type);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Level(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Level");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Level on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.Level);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_VIP(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name VIP");
			} else {
				LuaDLL.luaL_error(L, "attempt to index VIP on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.VIP);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CreateTime(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name CreateTime");
			} else {
				LuaDLL.luaL_error(L, "attempt to index CreateTime on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		// Pushes CreateTime as the object holds it. Its setter stores the value from a Lua string,
		// so no time formatting or parsing happens in this wrapper.
		LuaScriptMgr.Push(L, v.CreateTime);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LastLoginTime(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name LastLoginTime");
			} else {
				LuaDLL.luaL_error(L, "attempt to index LastLoginTime on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.LastLoginTime);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OwnerGroupID(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name OwnerGroupID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index OwnerGroupID on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.OwnerGroupID);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LastGroupID(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name LastGroupID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index LastGroupID on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		LuaScriptMgr.Push(L, v.LastGroupID);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FeaturesPtr(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name FeaturesPtr");
			} else {
				LuaDLL.luaL_error(L, "attempt to index FeaturesPtr on a nil value");
			}
		}
		
		GameRole v = (GameRole)o;	
		// Pushes the FeaturesPtr member; how Push represents it on the Lua side is decided by
		// LuaScriptMgr, not here.
		LuaScriptMgr.Push(L, v.FeaturesPtr);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ID(System.IntPtr L) {
		// Each setter keeps the getters' slot-1 guard, then reads the new value from slot 3; slot
		// 2 is not read.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		// The double-to-uint cast truncates toward zero, so a Lua value of 42.8 stores ID 42.
		// Negative or out-of-range numbers go through the same unchecked cast with no range check
		// here, so their result is unspecified.
		v.ID = (uint)LuaScriptMgr.GetNumber(L, 3);
		// Writes v back to slot 1 after the member changes. Every setter in this class does this
		// last, so the write-back carries the new value, and each then returns 0 Lua results.
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Name(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Name");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		// Name is taken as a string from slot 3 and stored with no further check.
		v.Name = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Type(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Type");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		// Type, Level, VIP, OwnerGroupID and LastGroupID all use this same truncating uint cast,
		// so fractional input loses its fraction in each.
		v.Type = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Level(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Level");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Level on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		v.Level = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_VIP(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name VIP");
			} else {
				LuaDLL.luaL_error(L, "attempt to index VIP on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		v.VIP = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CreateTime(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name CreateTime");
			} else {
				LuaDLL.luaL_error(L, "attempt to index CreateTime on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		// CreateTime is stored as the string read from slot 3, the same conversion used for Name
		// and LastLoginTime.
		v.CreateTime = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LastLoginTime(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name LastLoginTime");
			} else {
				LuaDLL.luaL_error(L, "attempt to index LastLoginTime on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		v.LastLoginTime = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OwnerGroupID(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name OwnerGroupID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index OwnerGroupID on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		v.OwnerGroupID = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LastGroupID(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name LastGroupID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index LastGroupID on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		v.LastGroupID = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_FeaturesPtr(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name FeaturesPtr");
			} else {
				LuaDLL.luaL_error(L, "attempt to index FeaturesPtr on a nil value");
			}
		}

		GameRole v = (GameRole)o;        
		
		// Converts double to long to IntPtr, truncating the fraction first. A double holds
		// integers exactly only up to 2^53, so larger pointer-sized values may not survive a trip
		// through a Lua number. In a 32-bit process, the long-to-IntPtr conversion throws
		// OverflowException for values outside the 32-bit range.
		v.FeaturesPtr = (System.IntPtr)(long)LuaScriptMgr.GetNumber(L, 3);
		// Passes the updated role back to slot 1 after FeaturesPtr changes, as the other setters
		// do.
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
}
