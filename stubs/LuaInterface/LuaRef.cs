// Stand-in for uLua's LuaFunction and LuaTable: C# handles to a Lua function or table, kept alive
// by a reference in the Lua registry until Release. Calls into Lua are protected (lua_pcall with a
// traceback handler); a Lua error comes back as a LuaException and never unwinds C# frames.
using System;
using Lua = KeraLua.Lua;
using LuaRegistry = KeraLua.LuaRegistry;
using LuaStatus = KeraLua.LuaStatus;
using LuaType = KeraLua.LuaType;

namespace LuaInterface
{
    public abstract class LuaBase
    {
        const int NoRef = -2;

        int m_ref;

        protected LuaBase(int reference)
        {
            m_ref = reference;
        }

        internal void Push(Lua lua)
        {
            lua.RawGetInteger(LuaRegistry.Index, m_ref);
        }

        public void Release()
        {
            if (m_ref != NoRef)
            {
                LuaScriptMgr.MainState.Unref(LuaRegistry.Index, m_ref);
                m_ref = NoRef;
            }
        }
    }

    public class LuaFunction : LuaBase
    {
        internal LuaFunction(int reference)
            : base(reference)
        {
        }

        /// <summary>
        /// Calls the function with the arguments converted as PushVarObject does and returns all
        /// its results converted as GetVarObject does.
        /// </summary>
        public object[] Call(params object[] args)
        {
            int count = args == null ? 0 : args.Length;
            int top = BeginPCall();
            IntPtr L = GetLuaState();
            LuaScriptMgr.MainState.CheckStack(count + 1);
            for (int i = 0; i < count; i++)
            {
                LuaScriptMgr.PushVarObject(L, args[i]);
            }
            PCall(top, count);
            object[] results = LuaScriptMgr.GetResults(L, top + 2);
            EndPCall(top);
            return results;
        }

        /// <summary>
        /// Pushes the traceback handler and the function; returns the stack top to hand to PCall
        /// and EndPCall. The arguments are pushed after this.
        /// </summary>
        public int BeginPCall()
        {
            Lua lua = LuaScriptMgr.MainState;
            int top = lua.GetTop();
            lua.CheckStack(2);
            LuaScriptMgr.PushTraceback(lua);
            Push(lua);
            return top;
        }

        /// <summary>
        /// Runs the call prepared by BeginPCall with the given number of pushed arguments; its
        /// results stay on the stack above oldTop + 1. On a Lua error the stack is reset to oldTop
        /// and a LuaException with the message and traceback is thrown.
        /// </summary>
        public void PCall(int oldTop, int args)
        {
            Lua lua = LuaScriptMgr.MainState;
            if (lua.PCall(args, -1, oldTop + 1) != LuaStatus.OK)
            {
                string message = LuaScriptMgr.ErrorMessage(lua);
                lua.SetTop(oldTop);
                throw new LuaException(message);
            }
        }

        public void EndPCall(int oldTop)
        {
            LuaScriptMgr.MainState.SetTop(oldTop);
        }

        public IntPtr GetLuaState()
        {
            return LuaScriptMgr.MainState.Handle;
        }
    }

    public class LuaTable : LuaBase
    {
        internal LuaTable(int reference)
            : base(reference)
        {
        }

        /// <summary>
        /// The function stored under name in this table itself (no metatable lookup), or null.
        /// </summary>
        public LuaFunction rawgetFunction(string name)
        {
            Lua lua = LuaScriptMgr.MainState;
            int top = lua.GetTop();
            Push(lua);
            lua.PushString(name);
            LuaFunction function = null;
            if (lua.Type(-2) == LuaType.Table && lua.RawGet(-2) == LuaType.Function)
            {
                function = new LuaFunction(lua.Ref(LuaRegistry.Index));
            }
            lua.SetTop(top);
            return function;
        }
    }
}
