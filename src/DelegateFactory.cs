/*
 * Maps a delegate type to a builder that wraps a LuaFunction as a typed C# delegate, so Lua
 * callbacks can be handed to C# code; Register must fill the table before CreateDelegate can find
 * anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public static class DelegateFactory {

    delegate Delegate DelegateValue(LuaFunction func);

    static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();

    [NoToLua]
    public static void Register(IntPtr L) {
        // Dictionary.Add throws on a duplicate key, so a second Register call fails.
        dict.Add(typeof(Action<GameObject>), new DelegateValue(Action_GameObject));
    }

    [NoToLua]
    public static Delegate CreateDelegate(Type t, LuaFunction func) {
        DelegateValue create = null;

        // An unregistered type logs an error and returns null instead of throwing.
        if (!dict.TryGetValue(t, out create)) {
            Debugger.LogError("Delegate {0} not register", t.FullName);
            return null;
        }

        return create(func);
    }

    public static Delegate Action_GameObject(LuaFunction func) {
        Action<GameObject> act = (arg0) =>
        {
            // The saved stack top is given to PCall, with one argument pushed, and to EndPCall.
            int top = func.BeginPCall();
            IntPtr l = func.GetLuaState();
            LuaScriptMgr.Push(l, arg0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        return act;
    }
}
