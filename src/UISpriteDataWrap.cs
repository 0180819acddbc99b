/*
 * Exposes UISpriteData to Lua scripts: Register hands LuaScriptMgr.RegisterLib a list of seven
 * callable functions and fifteen named fields, and each entry points at one of the static
 * callbacks below. Every callback takes the Lua state, reads its inputs from the Lua stack and
 * returns how many results it pushed. Field getters and setters unwrap the instance from stack
 * slot 1 and raise a Lua error when it is absent. Method wrappers check the argument count, unwrap
 * self and convert Lua numbers to int before calling the matching UISpriteData method. Register
 * must run before Lua code can reach any of these callbacks.
 */
using LuaInterface;

public class UISpriteDataWrap
{
    /// <summary>
    /// Cached once per process, so GetClassType pushes the same Type object on every call instead
    /// of evaluating typeof each time.
    /// </summary>
    private static System.Type classType = typeof(UISpriteData);
    public static void Register(System.IntPtr L)
    {
        // Binds the Lua-visible name "UISpriteData" to the method and field tables built below;
        // typeof(object) is passed as the final argument to RegisterLib.
        LuaScriptMgr.RegisterLib(L, "UISpriteData", typeof(UISpriteData), RegisterFuncs(), RegisterFields(), typeof(object));
    }

    /// <summary>
    /// Builds the name-to-callback table for functions; the Lua-side names are the strings here, so
    /// "New" reaches _CreateUISpriteData rather than a method called New.
    /// </summary>
    private static LuaMethod[] RegisterFuncs() {
        LuaMethod[] regs = new LuaMethod[]{
            new LuaMethod("SetRect", SetRect),
            new LuaMethod("SetPadding", SetPadding),
            new LuaMethod("SetBorder", SetBorder),
            new LuaMethod("CopyFrom", CopyFrom),
            new LuaMethod("CopyBorderFrom", CopyBorderFrom),
            new LuaMethod("New", _CreateUISpriteData),
            new LuaMethod("GetClassType", GetClassType),
        };


        return regs;
    }

    /// <summary>
    /// Builds the property table; each entry pairs a Lua field name with its getter and setter
    /// callbacks.
    /// </summary>
    private static LuaField[] RegisterFields() {
        LuaField[] fields = new LuaField[]{
            new LuaField("name", get_name, set_name),
            new LuaField("x", get_x, set_x),
            new LuaField("y", get_y, set_y),
            new LuaField("width", get_width, set_width),
            new LuaField("height", get_height, set_height),
            new LuaField("borderLeft", get_borderLeft, set_borderLeft),
            new LuaField("borderRight", get_borderRight, set_borderRight),
            new LuaField("borderTop", get_borderTop, set_borderTop),
            new LuaField("borderBottom", get_borderBottom, set_borderBottom),
            new LuaField("paddingLeft", get_paddingLeft, set_paddingLeft),
            new LuaField("paddingRight", get_paddingRight, set_paddingRight),
            new LuaField("paddingTop", get_paddingTop, set_paddingTop),
            new LuaField("paddingBottom", get_paddingBottom, set_paddingBottom),
            new LuaField("hasBorder", get_hasBorder, null),
            new LuaField("hasPadding", get_hasPadding, null),
        };

        return fields;
    }

    /// <summary>
    /// Constructor exposed to Lua as UISpriteData.New; it accepts no arguments at all.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateUISpriteData(System.IntPtr L)
    {
        // lua_gettop gives the number of values on the stack, which at entry is the number of
        // arguments Lua passed.
        int count = LuaInterface.LuaDLL.lua_gettop(L);

        // Only the empty-argument form is supported; calling New(anything) falls to the error
        // branch. For example UISpriteData.New() gives count 0 and yields one fresh instance.
        if (count == 0)
        {
            UISpriteData obj = new UISpriteData();
            // The new instance is pushed as the single return value, matching the 1 returned just
            // below.
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
            // luaL_error raises a Lua error carrying this message, so the Lua caller sees the
            // failure rather than a nil result.
            LuaDLL.luaL_error(L, "invalid arguments to method: UISpriteData.New");
            return 0;
        }
    }
    
    /// <summary>
    /// Lets Lua code fetch the System.Type of UISpriteData, read from the cached classType field.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // One value, the Type, was pushed.
        return 1;
    }
    
    /// <summary>
    /// Getter for name. All getters share one shape: fetch the instance from slot 1, report a Lua
    /// error if it is missing, then push the field and return 1.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_name(System.IntPtr L)
    {
        // Slot 1 holds the value being indexed; GetLuaObject maps it back to the C# object it
        // wraps, and the cast turns that into a UISpriteData reference.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        // A null here means slot 1 did not resolve to a UISpriteData instance, so the field cannot
        // be read.
        if (obj == null)
        {
            // The Lua type of slot 1 picks the message: a table gets an unknown-member error, any
            // other value is reported as indexing nil.
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name name");
            else
                LuaDLL.luaL_error(L, "attempt to index name on a nil value");
        }

        // The string is pushed as the single result.
        LuaScriptMgr.Push(L, obj.name);
        return 1;
    }
    
    /// <summary>
    /// Getter for x; same flow as get_name, pushing an int.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_x(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name x");
            else
                LuaDLL.luaL_error(L, "attempt to index x on a nil value");
        }

        // The int field is pushed back to Lua as a number.
        LuaScriptMgr.Push(L, obj.x);
        return 1;
    }
    
    /// <summary>
    /// Getter for y; same flow as get_x.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_y(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name y");
            else
                LuaDLL.luaL_error(L, "attempt to index y on a nil value");
        }

        LuaScriptMgr.Push(L, obj.y);
        return 1;
    }
    
    /// <summary>
    /// Getter for width; same null check and single pushed result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_width(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name width");
            else
                LuaDLL.luaL_error(L, "attempt to index width on a nil value");
        }

        LuaScriptMgr.Push(L, obj.width);
        return 1;
    }
    
    /// <summary>
    /// Getter for height; same null check and single pushed result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_height(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name height");
            else
                LuaDLL.luaL_error(L, "attempt to index height on a nil value");
        }

        LuaScriptMgr.Push(L, obj.height);
        return 1;
    }
    
    /// <summary>
    /// Getter for borderLeft; the four border getters differ only in the field read and the member
    /// name in their messages.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_borderLeft(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderLeft");
            else
                LuaDLL.luaL_error(L, "attempt to index borderLeft on a nil value");
        }

        LuaScriptMgr.Push(L, obj.borderLeft);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_borderRight(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderRight");
            else
                LuaDLL.luaL_error(L, "attempt to index borderRight on a nil value");
        }

        LuaScriptMgr.Push(L, obj.borderRight);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_borderTop(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderTop");
            else
                LuaDLL.luaL_error(L, "attempt to index borderTop on a nil value");
        }

        LuaScriptMgr.Push(L, obj.borderTop);
        return 1;
    }
    
    /// <summary>
    /// Getter for borderBottom, the last of the four border getters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_borderBottom(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderBottom");
            else
                LuaDLL.luaL_error(L, "attempt to index borderBottom on a nil value");
        }

        LuaScriptMgr.Push(L, obj.borderBottom);
        return 1;
    }
    
    /// <summary>
    /// Getter for paddingLeft; the four padding getters follow the same pattern as the border
    /// getters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_paddingLeft(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingLeft");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingLeft on a nil value");
        }

        LuaScriptMgr.Push(L, obj.paddingLeft);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_paddingRight(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingRight");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingRight on a nil value");
        }

        LuaScriptMgr.Push(L, obj.paddingRight);
        return 1;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_paddingTop(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingTop");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingTop on a nil value");
        }

        LuaScriptMgr.Push(L, obj.paddingTop);
        return 1;
    }
    
    /// <summary>
    /// Getter for paddingBottom, the last of the four padding getters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_paddingBottom(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingBottom");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingBottom on a nil value");
        }

        LuaScriptMgr.Push(L, obj.paddingBottom);
        return 1;
    }
    
    /// <summary>
    /// Getter for the read-only hasBorder value; it pushes whatever UISpriteData.hasBorder returns
    /// as a Lua boolean.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_hasBorder(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name hasBorder");
            else
                LuaDLL.luaL_error(L, "attempt to index hasBorder on a nil value");
        }

        LuaScriptMgr.Push(L, obj.hasBorder);
        return 1;
    }
    
    /// <summary>
    /// Getter for the read-only hasPadding value, pushed as a Lua boolean like hasBorder.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_hasPadding(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name hasPadding");
            else
                LuaDLL.luaL_error(L, "attempt to index hasPadding on a nil value");
        }

        LuaScriptMgr.Push(L, obj.hasPadding);
        return 1;
    }
    
    /// <summary>
    /// Setter for name. Setters are reached during a field assignment, where slot 1 is the object,
    /// slot 2 the key and slot 3 the new value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_name(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        // Same missing-instance check as the getters, so assigning to a field of a non-instance
        // reports the same two messages.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name name");
            else
                LuaDLL.luaL_error(L, "attempt to index name on a nil value");
        }

        // The value in slot 3 is read as a string and stored directly; nothing is pushed, hence
        // the 0 result.
        obj.name = LuaScriptMgr.GetString(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for x. The numeric setters read slot 3 as a Lua number and cast it to int.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_x(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name x");
            else
                LuaDLL.luaL_error(L, "attempt to index x on a nil value");
        }

        // The cast drops any fraction toward zero, so assigning 3.7 stores 3 and -2.9 stores -2.
        obj.x = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for y; same truncating conversion as set_x.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_y(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name y");
            else
                LuaDLL.luaL_error(L, "attempt to index y on a nil value");
        }

        obj.y = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for width; assigning 10.5 stores 10.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_width(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name width");
            else
                LuaDLL.luaL_error(L, "attempt to index width on a nil value");
        }

        obj.width = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for height; same truncating conversion from slot 3.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_height(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name height");
            else
                LuaDLL.luaL_error(L, "attempt to index height on a nil value");
        }

        obj.height = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for borderLeft; the four border setters write one field each and call nothing else on
    /// the object.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_borderLeft(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderLeft");
            else
                LuaDLL.luaL_error(L, "attempt to index borderLeft on a nil value");
        }

        obj.borderLeft = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_borderRight(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderRight");
            else
                LuaDLL.luaL_error(L, "attempt to index borderRight on a nil value");
        }

        obj.borderRight = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_borderTop(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderTop");
            else
                LuaDLL.luaL_error(L, "attempt to index borderTop on a nil value");
        }

        obj.borderTop = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for borderBottom, the last of the border setters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_borderBottom(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name borderBottom");
            else
                LuaDLL.luaL_error(L, "attempt to index borderBottom on a nil value");
        }

        obj.borderBottom = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for paddingLeft; the padding setters mirror the border setters one field at a time.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_paddingLeft(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingLeft");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingLeft on a nil value");
        }

        obj.paddingLeft = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_paddingRight(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingRight");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingRight on a nil value");
        }

        obj.paddingRight = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_paddingTop(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingTop");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingTop on a nil value");
        }

        obj.paddingTop = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Setter for paddingBottom, the last of the padding setters.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_paddingBottom(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UISpriteData obj = (UISpriteData)o;
        
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name paddingBottom");
            else
                LuaDLL.luaL_error(L, "attempt to index paddingBottom on a nil value");
        }

        obj.paddingBottom = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }
    
    /// <summary>
    /// Wrapper for UISpriteData.SetRect, taking self plus four numbers.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int SetRect(System.IntPtr L)
    {
        // Exactly five stack values are required: the instance in slot 1 and four numbers in slots
        // 2 to 5.
        LuaScriptMgr.CheckArgsCount(L, 5);
        // GetNetObjectSelf unwraps slot 1 as the receiver; the string names the type for its own
        // checks.
        UISpriteData obj = (UISpriteData)LuaScriptMgr.GetNetObjectSelf(L, 1, "UISpriteData");
        // Each argument is truncated to int the same way as in the field setters, so SetRect(1.9,
        // 2, 3, 4) passes 1 as the first value.
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
        int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
        // Arguments go through in stack order: slot 2 becomes the first parameter and slot 5 the
        // last.
        obj.SetRect(arg0, arg1, arg2, arg3);
        // SetRect returns nothing to Lua, so zero results are reported.
        return 0;
    }
    
    /// <summary>
    /// Wrapper for UISpriteData.SetPadding; it has the same five-value shape and int truncation as
    /// SetRect.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int SetPadding(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 5);
        UISpriteData obj = (UISpriteData)LuaScriptMgr.GetNetObjectSelf(L, 1, "UISpriteData");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
        int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
        // Slots 2 to 5 are forwarded in order as the four padding values.
        obj.SetPadding(arg0, arg1, arg2, arg3);
        return 0;
    }
    
    /// <summary>
    /// Wrapper for UISpriteData.SetBorder, again self plus four numbers truncated to int.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int SetBorder(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 5);
        UISpriteData obj = (UISpriteData)LuaScriptMgr.GetNetObjectSelf(L, 1, "UISpriteData");
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
        int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
        // Slots 2 to 5 are forwarded in order as the four border values.
        obj.SetBorder(arg0, arg1, arg2, arg3);
        return 0;
    }
    
    /// <summary>
    /// Wrapper for UISpriteData.CopyFrom: slot 1 is the target and slot 2 the source instance.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int CopyFrom(System.IntPtr L)
    {
        // Two values are required, the receiver and the object to copy from.
        LuaScriptMgr.CheckArgsCount(L, 2);
        UISpriteData obj = (UISpriteData)LuaScriptMgr.GetNetObjectSelf(L, 1, "UISpriteData");
        // GetNetObject unwraps slot 2 with UISpriteData as the expected type; the result is cast
        // and handed to CopyFrom unchanged.
        UISpriteData arg0 = (UISpriteData)LuaScriptMgr.GetNetObject(L, 2, typeof(UISpriteData));
        // The copy changes the receiver in place; nothing is pushed, so the result count is 0.
        obj.CopyFrom(arg0);
        return 0;
    }
    
    /// <summary>
    /// Wrapper for UISpriteData.CopyBorderFrom, with the same two-value layout as CopyFrom.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int CopyBorderFrom(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        UISpriteData obj = (UISpriteData)LuaScriptMgr.GetNetObjectSelf(L, 1, "UISpriteData");
        // The source instance is unwrapped from slot 2 the same way as in CopyFrom.
        UISpriteData arg0 = (UISpriteData)LuaScriptMgr.GetNetObject(L, 2, typeof(UISpriteData));
        // Only the receiver in slot 1 is changed; the Lua caller gets no return value.
        obj.CopyBorderFrom(arg0);
        return 0;
    }
    
	
}
