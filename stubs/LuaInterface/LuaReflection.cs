// Stand-in for the reflection half of uLua's bridge (the LuaInterface it is built on): what Lua
// reaches of a C# object whose class and base classes have no wrap table, and of a type imported
// with luanet.import_type. Public fields and properties are read and written, public methods
// called (the overload with as many parameters as arguments, whose types the arguments fit as
// CheckTypes tells; the arguments converted as GetNetObject does, so a Lua function becomes a
// LuaFunction where object or LuaFunction is taken and goes through DelegateFactory where a
// delegate is), and results pushed as PushVarObject does. A key that names no member reads a list's
// or array's element by its C# (0-based) index, or a dictionary's entry; nil when there is none.
using System;
using System.Collections;
using System.Reflection;
using LuaInterface;
using Lua = KeraLua.Lua;
using LuaType = KeraLua.LuaType;

namespace LuaInterface
{
    /// <summary>
    /// What luanet.import_type gives for a type: its static members, and the type itself where a
    /// System.Type is taken.
    /// </summary>
    public class ProxyType
    {
        public readonly Type type;

        public ProxyType(Type type)
        {
            this.type = type;
        }
    }
}

public partial class LuaScriptMgr
{
    const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
    const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.Instance;

    /// <summary>
    /// __index of objects without a class table, with the object and the key: 1 for an instance
    /// method, 2 for a static method of an imported type, else 0 and the value.
    /// </summary>
    static int GetMember(IntPtr L)
    {
        Lua lua = State(L);
        object target;
        Type type = Receiver(lua, out target);
        if (lua.Type(2) == LuaType.String)
        {
            foreach (MemberInfo member in type.GetMember(lua.ToString(2, false), target == null ? StaticMembers : InstanceMembers))
            {
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                if (member is MethodInfo)
                {
                    lua.PushInteger(target == null ? 2 : 1);
                    return 1;
                }
                if (field != null || (property != null && property.CanRead && property.GetIndexParameters().Length == 0))
                {
                    lua.PushInteger(0);
                    PushVarObject(L, field != null ? field.GetValue(target) : property.GetValue(target));
                    return 2;
                }
            }
        }
        lua.PushInteger(0);
        PushVarObject(L, Element(lua, target));
        return 2;
    }

    /// <summary>
    /// The type whose members the userdata at index 1 reaches: an imported type (target null, its
    /// static members) or the type of its object (the target).
    /// </summary>
    static Type Receiver(Lua lua, out object target)
    {
        object o = ObjectAt(lua, 1);
        ProxyType proxy = o as ProxyType;
        target = proxy != null ? null : o;
        return proxy != null ? proxy.type : o.GetType();
    }

    /// <summary>
    /// The element of a list or array (a number key) or the entry of a dictionary under the key
    /// at index 2; null when there is none.
    /// </summary>
    static object Element(Lua lua, object target)
    {
        IList list = target as IList;
        if (list != null && lua.Type(2) == LuaType.Number)
        {
            double index = lua.ToNumber(2);
            return index >= 0 && index < list.Count ? list[(int)index] : null;
        }
        IDictionary map = target as IDictionary;
        if (map != null)
        {
            Type keyType = map.GetType().IsGenericType ? map.GetType().GetGenericArguments()[0] : typeof(object);
            if (Fits(lua, 2, keyType))
            {
                object key = GetNetObject(lua.Handle, 2, keyType);
                return key != null && map.Contains(key) ? map[key] : null;
            }
        }
        return null;
    }

    /// <summary>
    /// __newindex of objects without a class table: sets a public field or property.
    /// </summary>
    static int SetMember(IntPtr L)
    {
        Lua lua = State(L);
        object target;
        Type type = Receiver(lua, out target);
        string name = GetLuaString(L, 2);
        foreach (MemberInfo member in type.GetMember(name, target == null ? StaticMembers : InstanceMembers))
        {
            FieldInfo field = member as FieldInfo;
            PropertyInfo property = member as PropertyInfo;
            if (field != null && !field.IsInitOnly && !field.IsLiteral)
            {
                field.SetValue(target, GetNetObject(L, 3, field.FieldType));
                return 0;
            }
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                if (property.GetSetMethod() == null)
                {
                    break;
                }
                property.SetValue(target, GetNetObject(L, 3, property.PropertyType));
                return 0;
            }
        }
        throw new LuaException(string.Format("no writable field '{0}' in {1}", name, type.Name));
    }

    /// <summary>
    /// Calls the named method with the receiver (an object, or an imported type for a static
    /// method) and the name first, the arguments after them.
    /// </summary>
    static int CallMethod(IntPtr L)
    {
        Lua lua = State(L);
        string name = GetString(L, 2);
        if (ObjectAt(lua, 1) == null)
        {
            throw new LuaException(string.Format("bad self to '{0}' (object expected, got {1}; call it as object:{0}(...))", name, TypeName(lua, 1)));
        }
        object target;
        Type type = Receiver(lua, out target);
        int count = lua.GetTop() - 2;
        foreach (MethodInfo method in type.GetMethods(target == null ? StaticMembers : InstanceMembers))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name != name || method.IsGenericMethodDefinition || parameters.Length != count || !FitsAll(lua, parameters))
            {
                continue;
            }
            object[] args = new object[count];
            for (int i = 0; i < count; i++)
            {
                args[i] = GetNetObject(L, i + 3, parameters[i].ParameterType);
            }
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw new LuaException(string.Format("{0}.{1}: {2}: {3}", type.Name, name, e.InnerException.GetType().Name, e.InnerException.Message));
            }
            if (method.ReturnType == typeof(void))
            {
                return 0;
            }
            PushVarObject(L, result);
            return 1;
        }
        throw new LuaException(string.Format("no overload for method '{0}.{1}' takes these {2} arguments", type.Name, name, count));
    }

    static bool FitsAll(Lua lua, ParameterInfo[] parameters)
    {
        for (int i = 0; i < parameters.Length; i++)
        {
            if (parameters[i].ParameterType.IsByRef || !Fits(lua, i + 3, parameters[i].ParameterType))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// luanet.import_type(name): the ProxyType of a type of the game (or the engine stand-in), nil
    /// for an unknown name.
    /// </summary>
    static int ImportType(IntPtr L)
    {
        Type type = typeof(LuaScriptMgr).Assembly.GetType(GetString(L, 1) ?? "");
        PushVarObject(L, type == null ? null : new ProxyType(type));
        return 1;
    }
}
