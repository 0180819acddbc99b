/*
 * Exposes the MessageBox class to Lua scripts through LuaInterface. Register builds a table of
 * static callbacks and one field, then hands them to LuaScriptMgr.RegisterLib under the name
 * "MessageBox". Each callback reads its arguments from the Lua stack by position and calls the
 * matching static MessageBox method. It returns the count of values it pushed back to Lua.
 */
using System;
using LuaInterface;

public class MessageBoxWrap
{
    public MessageBoxWrap() { }

    /// <summary>
    /// Cached once, so GetClassType pushes the same Type object on every call.
    /// </summary>
    static Type classType = typeof(MessageBox);

    public static void Register(IntPtr L)
    {
        // Each Lua-visible name maps to one static callback below; "New" maps to the constructor
        // wrapper rather than a MessageBox method.
        LuaMethod[] regfuncs = new LuaMethod[]
        {            
            new LuaMethod("CreateMessageBoxOkCancel", CreateMessageBoxOkCancel),
            new LuaMethod("CreateSystemConfirmationBox", CreateSystemConfirmationBox),
            new LuaMethod("CreateMessageBoxOk", CreateMessageBoxOk),
            new LuaMethod("CreateSystemMessageBoxOk", CreateSystemMessageBoxOk),
            new LuaMethod("CreateMessageBox", CreateMessageBox),
            new LuaMethod("CreateUIText", CreateUIText),
			new LuaMethod("New", _CreateMessageBox),
			new LuaMethod("GetClassType", GetClassType),
		};

        // Only a getter is supplied for Instance; the setter slot is null.
        LuaField[] regfields = new LuaField[]
        {
            new LuaField("Instance", get_Instance, null),
        };

        // The type object passed last is registered as the base type.
        LuaScriptMgr.RegisterLib(L, "MessageBox", typeof(MessageBox), regfuncs, regfields, typeof(object));
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateMessageBox(IntPtr L)
    {
        // lua_gettop gives the number of arguments on the stack. New accepts only zero, so
        // MessageBox.New() builds an object while MessageBox.New(x) raises a Lua error.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0)
        {
            MessageBox obj = new MessageBox();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }        
        else
        {
            LuaDLL.luaL_error(L, "invalid arguments to method: MessageBox.New");
            return 0;
        }        
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Instance(IntPtr L)
    {
        // Pushes whatever MessageBox.Instance holds at the moment of the call.
        LuaScriptMgr.PushObject(L, MessageBox.Instance);
        return 1;
    }
        
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateMessageBoxOkCancel(IntPtr L)
    {
        // CheckArgsCount requires exactly four stack values; they are then read by position, table
        // first and string last.
        LuaScriptMgr.CheckArgsCount(L, 4);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        object arg1 = LuaScriptMgr.GetVarObject(L, 2);
        object arg2 = LuaScriptMgr.GetVarObject(L, 3);
        string arg3 = LuaScriptMgr.GetLuaString(L, 4);

        MessageBox.CreateMessageBoxOkCancel(arg0, arg1, arg2, arg3);
        // Returns 0 because nothing was pushed, so the Lua caller receives no results.
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateSystemConfirmationBox(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 5);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        object arg1 = LuaScriptMgr.GetVarObject(L, 2);
        object arg2 = LuaScriptMgr.GetVarObject(L, 3);
        string arg3 = LuaScriptMgr.GetLuaString(L, 4);
        // Lua numbers arrive as double and the cast truncates toward zero, so 2.9 becomes 2 and
        // -2.9 becomes -2.
        int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);

        MessageBox.CreateSystemConfirmationBox(arg0, arg1, arg2, arg3, arg4);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateMessageBoxOk(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        object arg1 = LuaScriptMgr.GetVarObject(L, 2);
        string arg2 = LuaScriptMgr.GetLuaString(L, 3);

        MessageBox.CreateMessageBoxOk(arg0, arg1, arg2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateSystemMessageBoxOk(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        object arg1 = LuaScriptMgr.GetVarObject(L, 2);
        string arg2 = LuaScriptMgr.GetLuaString(L, 3);

        MessageBox.CreateSystemMessageBoxOk(arg0, arg1, arg2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateMessageBox(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);

        MessageBox.CreateMessageBox(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateUIText(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);
        // Same truncating cast as above: a Lua value of 3.7 reaches CreateUIText as 3.
        int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);

        MessageBox.CreateUIText(arg0, arg1, arg2);
        return 0;
    }
}
