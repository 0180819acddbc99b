// Stand-in for uLua's LuaDLL: the few Lua C API calls the wraps make, answered by the KeraLua VM.
// luaL_error throws LuaException instead of longjmp-ing over managed frames; the bridge's
// dispatcher turns it into a Lua error on the Lua side.
using System;

namespace LuaInterface
{
    /// <summary>
    /// Numbers follow Lua's type tags (lua_type).
    /// </summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    /// <summary>
    /// A Lua error on the C# side: raised by luaL_error and the bridge's argument checks inside a
    /// wrap (the dispatcher hands it to Lua), and thrown by LuaFunction.Call/PCall when the called
    /// Lua code fails (the message then carries Lua's traceback).
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message)
            : base(message)
        {
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return LuaScriptMgr.State(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)LuaScriptMgr.State(L).Type(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return LuaScriptMgr.State(L).ToNumber(index);
        }

        /// <summary>
        /// Never returns: the wrap's call unwinds as a C# exception up to the dispatcher.
        /// </summary>
        public static void luaL_error(IntPtr L, string message)
        {
            throw new LuaException(message);
        }
    }
}
