// Stand-in for uLua's registration records and attributes: what a *Wrap.Register hands to
// LuaScriptMgr.RegisterLib, the markers the wraps and DelegateFactory carry, and the byte buffer
// a Lua string arrives in.
using System;
using LuaInterface;

public class LuaMethod
{
    public string name;
    public LuaCSFunction func;

    public LuaMethod(string name, LuaCSFunction func)
    {
        this.name = name;
        this.func = func;
    }
}

/// <summary>
/// A null setter makes the field read-only from Lua.
/// </summary>
public class LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;

    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
    {
        this.name = name;
        this.getter = getter;
        this.setter = setter;
    }
}

/// <summary>
/// The raw bytes of a Lua string (not decoded as text), as GetStringBuffer reads them.
/// </summary>
public class LuaStringBuffer
{
    public byte[] buffer;

    public LuaStringBuffer(byte[] buffer)
    {
        this.buffer = buffer;
    }
}

/// <summary>
/// Marks members that are not exported to Lua.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
public class NoToLuaAttribute : Attribute
{
}

namespace LuaInterface
{
    /// <summary>
    /// Marks a static method that native Lua calls through a function pointer (needed by Mono's
    /// ahead-of-time builds; informational here).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
