/*
 * Binds the GameProduct class into Lua. Register hands RegisterLib two functions (New,
 * GetClassType) and seven named fields, and pairs each field with a getter and a setter callback
 * from this class. Every callback works with Lua only through the stack. A getter takes the object
 * from slot 1 and pushes one field value. A setter takes the object from slot 1 and the incoming
 * value from slot 3, assigns the value, then passes the object back to slot 1. Both kinds share
 * one guard that raises a Lua error when slot 1 yields no C# object.
 */
using LuaInterface;

public class GameProductWrap {
	public GameProductWrap() {
		
	}
	
	/// <summary>
	/// Held in a static field and pushed as-is by GetClassType; it is the same Type that Register
	/// passes to RegisterLib.
	/// </summary>
	private static System.Type classType = typeof(GameProduct);
	
	/// <summary>
	/// Builds the Lua-facing surface of GameProduct and registers it in one call. The string in
	/// each entry is the name scripts use, so renaming a C# member does not change the Lua name
	/// unless the string is edited too.
	/// </summary>
	public static void Register(System.IntPtr L) {
		LuaMethod[] regs = new LuaMethod[]{
		new LuaMethod("New", _CreateGameProduct),
		new LuaMethod("GetClassType", GetClassType),
		};
		
		// Each entry pairs a getter with a setter, so all seven fields are read-write from Lua.
		// The name string here is repeated inside that accessor's two error messages, so keep the
		// two in step when renaming.
		LuaField[] fields = new LuaField[]{
		new LuaField("ID", get_ID, set_ID),
		new LuaField("Name", get_Name, set_Name),
		new LuaField("Describe", get_Describe, set_Describe),
		new LuaField("Currency", get_Currency, set_Currency),
		new LuaField("Amount", get_Amount, set_Amount),
		new LuaField("Amount_usd", get_Amount_usd, set_Amount_usd),
		new LuaField("Coin", get_Coin, set_Coin),
		};
		
		// Publishes the method and field tables under the name GameProduct, together with the
		// matching System.Type.
		LuaScriptMgr.RegisterLib(L, "GameProduct", typeof(GameProduct), regs, fields, null);
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGameProduct(System.IntPtr L) {
		// New accepts no arguments, so a call such as GameProduct.New(5) fails this count check
		// instead of ignoring the extra value.
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Pushes a freshly constructed GameProduct; the 1 returned below tells Lua that one result
		// is on the stack.
		LuaScriptMgr.PushValue(L, new GameProduct());
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ID(System.IntPtr L) {	
		// Slot 1 holds the receiver, and GetLuaObject maps it to its C# object; a null result is
		// handled by the guard below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		// With no object behind slot 1, the error text tells two cases apart. A Lua table there
		// gives 'unknown member name ID', while nil or any other non-table value gives 'attempt to
		// index ID on a nil value'. Every getter and setter in this class repeats this guard with
		// its own field name.
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}
		
		// After the guard the receiver is treated as GameProduct; the getter pushes the current
		// field value and returns 1, the count of Lua results.
		GameProduct v = (GameProduct)o;	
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
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Name);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Describe(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Describe");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Describe on a nil value");
			}
		}
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Describe);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Currency(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Currency");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Currency on a nil value");
			}
		}
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Currency);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Amount(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Amount");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Amount on a nil value");
			}
		}
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Amount);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Amount_usd(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Amount_usd");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Amount_usd on a nil value");
			}
		}
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Amount_usd);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Coin(System.IntPtr L) {	
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Coin");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Coin on a nil value");
			}
		}
		
		GameProduct v = (GameProduct)o;	
		LuaScriptMgr.Push(L, v.Coin);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ID(System.IntPtr L) {
		// Setters keep the getters' slot-1 guard but take the new value from slot 3; slot 2 is
		// never read here.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		// GetString converts slot 3 to a C# string, and the result is stored as-is, with no length
		// or content check in this method.
		v.ID = LuaScriptMgr.GetString(L, 3);
		// Hands the modified v back to the object at slot 1. This must come after the assignment
		// so that what Lua keeps includes the new ID, and every setter uses the same
		// assign-then-write-back order.
		LuaScriptMgr.SetValueObject(L, 1, v);
		// Returns 0 because an assignment yields no Lua results.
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

		GameProduct v = (GameProduct)o;        
		
		v.Name = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Describe(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Describe");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Describe on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		v.Describe = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Currency(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Currency");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Currency on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		v.Currency = LuaScriptMgr.GetString(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Amount(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Amount");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Amount on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		// Stores the number from slot 3 directly; unlike Coin below, no cast is applied.
		v.Amount = LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Amount_usd(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Amount_usd");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Amount_usd on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		v.Amount_usd = LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Coin(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		
		if (o == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
			
			if (t == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Coin");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Coin on a nil value");
			}
		}

		GameProduct v = (GameProduct)o;        
		
		// The C# cast from double to uint truncates toward zero, so 12.9 is stored as 12. Negative
		// or out-of-range numbers go through the same unchecked cast with no range check here, so
		// their result is unspecified.
		v.Coin = (uint)LuaScriptMgr.GetNumber(L, 3);
		LuaScriptMgr.SetValueObject(L, 1, v);
		return 0;		
	}
}
