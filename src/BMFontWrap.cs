/*
 * Exposes the BMFont class to Lua scripts through LuaInterface. Register hands
 * LuaScriptMgr.RegisterLib a table of callable methods and a table of property accessors under the
 * Lua name "BMFont". Each callback receives the Lua state pointer, reads its arguments from the
 * Lua stack by index, works on the BMFont instance and returns how many values it pushed back.
 * Property accessors take the instance from stack slot 1, and setters read the new value from slot
 * 3. Instance methods fetch the receiver from slot 1 with GetNetObjectSelf.
 */
using System;
using LuaInterface;

public class BMFontWrap
{
	/// <summary>
	/// Builds the method and field tables and registers them together, so adding a member to Lua
	/// means adding an entry here as well as writing its callback.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Maps Lua-visible method names to static callbacks; the "New" entry is the constructor
		// and is bound to _CreateBMFont.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetGlyph", GetGlyph),
			new LuaMethod("Clear", Clear),
			new LuaMethod("Trim", Trim),
			new LuaMethod("New", _CreateBMFont),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField pairs a Lua property name with a getter and a setter; isValid, glyphCount
		// and glyphs get a null setter, so Lua is given no setter callback for them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("isValid", get_isValid, null),
			new LuaField("charSize", get_charSize, set_charSize),
			new LuaField("baseOffset", get_baseOffset, set_baseOffset),
			new LuaField("texWidth", get_texWidth, set_texWidth),
			new LuaField("texHeight", get_texHeight, set_texHeight),
			new LuaField("glyphCount", get_glyphCount, null),
			new LuaField("spriteName", get_spriteName, set_spriteName),
			new LuaField("glyphs", get_glyphs, null),
		};

		LuaScriptMgr.RegisterLib(L, "BMFont", typeof(BMFont), regs, fields, typeof(System.Object));
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback under
	/// ahead-of-time compilation; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBMFont(IntPtr L)
	{
		// lua_gettop returns how many arguments Lua passed. Only zero is accepted: BMFont.New()
		// pushes a fresh instance and returns 1, while BMFont.New(5) falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			var obj = new BMFont();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: BMFont.New");
		return 0;
	}

	/// <summary>
	/// Cached type object that GetClassType pushes to Lua on each call.
	/// </summary>
	static Type classType = typeof(BMFont);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isValid(IntPtr L)
	{
		// When Lua evaluates font.isValid, slot 1 holds the receiver, and GetLuaObject resolves it
		// to the C# object behind it.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		// Chooses the error text when slot 1 is not a BMFont: a plain Lua table is reported as
		// lacking the member, and any other type as an attempt to index nil.
		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name isValid");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index isValid on a nil value");
				break;
			}
		}

		// Pushes the property value and returns 1 so Lua receives exactly one result.
		LuaScriptMgr.Push(L, v.isValid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_charSize(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name charSize");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index charSize on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.charSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_baseOffset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name baseOffset");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index baseOffset on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.baseOffset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_texWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name texWidth");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index texWidth on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.texWidth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_texHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name texHeight");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index texHeight on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.texHeight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_glyphCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name glyphCount");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index glyphCount on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.glyphCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spriteName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name spriteName");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index spriteName on a nil value");
				break;
			}
		}

		LuaScriptMgr.Push(L, v.spriteName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_glyphs(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name glyphs");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index glyphs on a nil value");
				break;
			}
		}

		// The glyph collection goes out through PushObject, as the BMGlyph results of GetGlyph do,
		// instead of the typed Push used by the other getters.
		LuaScriptMgr.PushObject(L, v.glyphs);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_charSize(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name charSize");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index charSize on a nil value");
				break;
			}
		}

		// A Lua property assignment puts (object, key, value) on the stack, so the new value sits
		// at index 3. The int cast drops any fraction; for example, assigning 12.9 stores 12.
		v.charSize = (int)LuaScriptMgr.GetNumber(L, 3);
		// Setters push nothing back, so they return 0.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_baseOffset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name baseOffset");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index baseOffset on a nil value");
				break;
			}
		}

		v.baseOffset = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_texWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name texWidth");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index texWidth on a nil value");
				break;
			}
		}

		v.texWidth = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_texHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name texHeight");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index texHeight on a nil value");
				break;
			}
		}

		v.texHeight = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spriteName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BMFont v = (BMFont)o;

		if (v == null)
		{
			switch (LuaDLL.lua_type(L, 1))
			{
				case LuaTypes.LUA_TTABLE:
				LuaDLL.luaL_error(L, "unknown member name spriteName");
				break;
				default:
				LuaDLL.luaL_error(L, "attempt to index spriteName on a nil value");
				break;
			}
		}

		// The string for the new sprite name is read from slot 3, like the numeric setters.
		v.spriteName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGlyph(IntPtr L)
	{
		// Picks an overload from the argument count, where self counts as one. font:GetGlyph(65)
		// leaves 2 values and calls the one-argument overload, and font:GetGlyph(65, true) leaves
		// 3 and calls the overload that also takes a bool.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			// Fetches the receiver from slot 1, passing the type name "BMFont" along with it.
			BMFont obj = (BMFont)LuaScriptMgr.GetNetObjectSelf(L, 1, "BMFont");
			Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			BMGlyph o = obj.GetGlyph(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else if (count == 3)
		{
			BMFont obj = (BMFont)LuaScriptMgr.GetNetObjectSelf(L, 1, "BMFont");
			Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
			BMGlyph o = obj.GetGlyph(arg0, arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		// Any other argument count, such as a call with no index, raises a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: BMFont.GetGlyph");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		// Exactly one stack value is required: the receiver, with no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		BMFont obj = (BMFont)LuaScriptMgr.GetNetObjectSelf(L, 1, "BMFont");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Trim(IntPtr L)
	{
		// Five stack values are required: the receiver plus four integers. These are read from
		// slots 2 to 5 and passed to Trim in that order.
		LuaScriptMgr.CheckArgsCount(L, 5);
		BMFont obj = (BMFont)LuaScriptMgr.GetNetObjectSelf(L, 1, "BMFont");
		Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		Int32 arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		Int32 arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		obj.Trim(arg0,arg1,arg2,arg3);
		return 0;
	}
}
