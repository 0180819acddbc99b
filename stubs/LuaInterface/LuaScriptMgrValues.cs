// Stand-in for uLua's LuaScriptMgr value helpers: what the *Wrap classes push to Lua and read
// from it. Lua to C#: number -> double, string -> string, boolean -> bool, table -> LuaTable,
// function -> LuaFunction, bridge userdata -> its C# object, nil -> null. C# to Lua: integral
// numbers and enums -> integers, float/double -> numbers, Vector2/Vector3/Color -> plain tables
// {x=,y=,z=} / {r=,g=,b=,a=}, arrays -> sequences, other structs -> userdata copies, other
// objects -> userdata (a destroyed UnityEngine.Object -> nil). A wrong type raises a Lua error
// naming the argument, the wrap function and the expected type.
using System;
using System.Globalization;
using LuaInterface;
using UnityEngine;
using Lua = KeraLua.Lua;
using LuaRegistry = KeraLua.LuaRegistry;
using LuaType = KeraLua.LuaType;

public partial class LuaScriptMgr
{
    public static void Push(IntPtr L, object o)
    {
        PushVarObject(L, o);
    }

    public static void PushVarObject(IntPtr L, object o)
    {
        Lua lua = State(L);
        if (IsNull(o))
        {
            lua.PushNil();
        }
        else if (o is bool)
        {
            lua.PushBoolean((bool)o);
        }
        else if (o is string)
        {
            lua.PushString((string)o);
        }
        else if (o is double || o is float || o is decimal || o is ulong)
        {
            lua.PushNumber(Convert.ToDouble(o));
        }
        else if (o is Enum || (o.GetType().IsPrimitive && o is IConvertible))
        {
            lua.PushInteger(Convert.ToInt64(o));
        }
        else if (o is IntPtr)
        {
            lua.PushInteger(((IntPtr)o).ToInt64());
        }
        else if (o is Vector3)
        {
            Vector3 v = (Vector3)o;
            lua.CreateTable(0, 3);
            SetField(lua, "x", v.x);
            SetField(lua, "y", v.y);
            SetField(lua, "z", v.z);
        }
        else if (o is Vector2)
        {
            Vector2 v = (Vector2)o;
            lua.CreateTable(0, 2);
            SetField(lua, "x", v.x);
            SetField(lua, "y", v.y);
        }
        else if (o is Color)
        {
            Color c = (Color)o;
            lua.CreateTable(0, 4);
            SetField(lua, "r", c.r);
            SetField(lua, "g", c.g);
            SetField(lua, "b", c.b);
            SetField(lua, "a", c.a);
        }
        else if (o is LuaBase)
        {
            ((LuaBase)o).Push(lua);
        }
        else if (o is LuaStringBuffer)
        {
            lua.PushBuffer(((LuaStringBuffer)o).buffer);
        }
        else if (o is Array)
        {
            PushArray(L, (Array)o);
        }
        else
        {
            PushUserData(lua, o, !o.GetType().IsValueType);
        }
    }

    /// <summary>
    /// o as userdata, even for a string or a number.
    /// </summary>
    public static void PushObject(IntPtr L, object o)
    {
        Lua lua = State(L);
        if (IsNull(o))
        {
            lua.PushNil();
        }
        else
        {
            PushUserData(lua, o, !o.GetType().IsValueType);
        }
    }

    /// <summary>
    /// A copy of the struct as userdata; the script changes its own copy through the field setters
    /// (which store the changed struct back with SetValueObject).
    /// </summary>
    public static void PushValue(IntPtr L, object o)
    {
        PushObject(L, o);
    }

    /// <summary>
    /// A Lua sequence (1-based table) of the elements, each pushed as PushVarObject does.
    /// </summary>
    public static void PushArray(IntPtr L, Array array)
    {
        Lua lua = State(L);
        if (array == null)
        {
            lua.PushNil();
            return;
        }
        lua.CreateTable(array.Length, 0);
        lua.CheckStack(3);
        for (int i = 0; i < array.Length; i++)
        {
            PushVarObject(L, array.GetValue(i));
            lua.RawSetInteger(-2, i + 1);
        }
    }

    /// <summary>
    /// Replaces the object held by the userdata at index (a struct after a field was set).
    /// </summary>
    public static void SetValueObject(IntPtr L, int index, object o)
    {
        int id = ObjectId(State(L), index);
        if (id >= 0)
        {
            s_objects[id] = o;
        }
    }

    /// <summary>
    /// The C# object of the bridge userdata at index; null for any other Lua value.
    /// </summary>
    public static object GetLuaObject(IntPtr L, int index)
    {
        return ObjectAt(State(L), index);
    }

    public static object GetVarObject(IntPtr L, int index)
    {
        Lua lua = State(L);
        switch (lua.Type(index))
        {
            case LuaType.Number:
                return lua.ToNumber(index);
            case LuaType.String:
                return lua.ToString(index, false);
            case LuaType.Boolean:
                return lua.ToBoolean(index);
            case LuaType.Table:
                return new LuaTable(NewRef(lua, index));
            case LuaType.Function:
                return new LuaFunction(NewRef(lua, index));
            case LuaType.UserData:
                return ObjectAt(lua, index);
            default:
                return null;
        }
    }

    /// <summary>
    /// The argument as type t: nil gives null (an error for a struct type), a Lua function for a
    /// delegate type goes through DelegateFactory.CreateDelegate, a number for an enum or numeric
    /// type is converted, a Vector3 or an array is read from a table, a string's bytes fill a
    /// LuaStringBuffer, an imported type gives its Type.
    /// </summary>
    public static object GetNetObject(IntPtr L, int index, Type t)
    {
        Lua lua = State(L);
        LuaType type = lua.Type(index);
        if (type == LuaType.Nil || type == LuaType.None)
        {
            if (t.IsValueType)
            {
                ArgError(lua, index, t.Name);
            }
            return null;
        }
        if (type == LuaType.Function && typeof(Delegate).IsAssignableFrom(t))
        {
            LuaFunction function = new LuaFunction(NewRef(lua, index));
            Delegate d = DelegateFactory.CreateDelegate(t, function);
            if (d == null)
            {
                function.Release();
            }
            return d;
        }
        if (type == LuaType.Table && t == typeof(Vector3))
        {
            return GetVector3(L, index);
        }
        if (type == LuaType.Table && t.IsArray)
        {
            index = lua.AbsIndex(index);
            Array array = Array.CreateInstance(t.GetElementType(), (int)lua.RawLen(index));
            for (int i = 0; i < array.Length; i++)
            {
                lua.RawGetInteger(index, i + 1);
                array.SetValue(GetNetObject(L, lua.GetTop(), t.GetElementType()), i);
                lua.Pop(1);
            }
            return array;
        }
        if (type == LuaType.String && t == typeof(LuaStringBuffer))
        {
            return GetStringBuffer(L, index);
        }
        if (type == LuaType.Number && t.IsEnum)
        {
            return Enum.ToObject(t, (long)lua.ToNumber(index));
        }
        object o = GetVarObject(L, index);
        if (t.IsInstanceOfType(o))
        {
            return o;
        }
        if (o is ProxyType && t == typeof(Type))
        {
            return ((ProxyType)o).type;
        }
        if (o is double && t.IsPrimitive && t != typeof(bool))
        {
            return Convert.ChangeType(o, t);
        }
        ArgError(lua, index, t.Name);
        return null;
    }

    /// <summary>
    /// As GetNetObject; a destroyed UnityEngine.Object reads as null.
    /// </summary>
    public static UnityEngine.Object GetUnityObject(IntPtr L, int index, Type t)
    {
        UnityEngine.Object o = (UnityEngine.Object)GetNetObject(L, index, t);
        return o == null ? null : o;
    }

    /// <summary>
    /// The receiver of an instance method (the value before ':'); an error when it is not a C#
    /// object.
    /// </summary>
    public static object GetNetObjectSelf(IntPtr L, int index, string typeName)
    {
        Lua lua = State(L);
        object o = ObjectAt(lua, index);
        if (o == null)
        {
            throw new LuaException(string.Format("bad self to '{0}' ({1} expected, got {2}; call it as object:{3}(...))", CurrentFunction, typeName, TypeName(lua, index), MemberName()));
        }
        return o;
    }

    public static object GetUnityObjectSelf(IntPtr L, int index, string typeName)
    {
        object o = GetNetObjectSelf(L, index, typeName);
        if (IsNull(o))
        {
            throw new LuaException(string.Format("bad self to '{0}' (the {1} has been destroyed)", CurrentFunction, typeName));
        }
        return o;
    }

    public static Type GetTypeObject(IntPtr L, int index)
    {
        return (Type)GetNetObject(L, index, typeof(Type));
    }

    /// <summary>
    /// A number, or a string Lua converts to one.
    /// </summary>
    public static double GetNumber(IntPtr L, int index)
    {
        Lua lua = State(L);
        if (!lua.IsNumber(index))
        {
            ArgError(lua, index, "number");
        }
        return lua.ToNumber(index);
    }

    /// <summary>
    /// A string or a number as text; nil gives null.
    /// </summary>
    public static string GetString(IntPtr L, int index)
    {
        Lua lua = State(L);
        switch (lua.Type(index))
        {
            case LuaType.String:
                return lua.ToString(index, false);
            case LuaType.Number:
                return NumberText(lua, index);
            case LuaType.Nil:
                return null;
            default:
                ArgError(lua, index, "string");
                return null;
        }
    }

    /// <summary>
    /// As GetString, and also a boolean or a C# object as its text.
    /// </summary>
    public static string GetLuaString(IntPtr L, int index)
    {
        Lua lua = State(L);
        switch (lua.Type(index))
        {
            case LuaType.Boolean:
                return lua.ToBoolean(index) ? "true" : "false";
            case LuaType.UserData:
                object o = ObjectAt(lua, index);
                if (o == null)
                {
                    ArgError(lua, index, "string");
                }
                return o.ToString();
            default:
                return GetString(L, index);
        }
    }

    public static bool GetBoolean(IntPtr L, int index)
    {
        Lua lua = State(L);
        if (lua.Type(index) != LuaType.Boolean)
        {
            ArgError(lua, index, "boolean");
        }
        return lua.ToBoolean(index);
    }

    /// <summary>
    /// The function as a handle that C# can call later; nil gives null.
    /// </summary>
    public static LuaFunction GetLuaFunction(IntPtr L, int index)
    {
        return (LuaFunction)GetNetObject(L, index, typeof(LuaFunction));
    }

    public static LuaTable GetLuaTable(IntPtr L, int index)
    {
        return (LuaTable)GetNetObject(L, index, typeof(LuaTable));
    }

    /// <summary>
    /// A table with fields x, y, z (a missing one reads as 0).
    /// </summary>
    public static Vector3 GetVector3(IntPtr L, int index)
    {
        Lua lua = State(L);
        CheckRecord(lua, index, "Vector3");
        return new Vector3(Field(lua, index, "x", 0), Field(lua, index, "y", 0), Field(lua, index, "z", 0));
    }

    public static Vector2 GetVector2(IntPtr L, int index)
    {
        Lua lua = State(L);
        CheckRecord(lua, index, "Vector2");
        return new Vector2(Field(lua, index, "x", 0), Field(lua, index, "y", 0));
    }

    /// <summary>
    /// A table with fields r, g, b and a (alpha 1 when missing).
    /// </summary>
    public static Color GetColor(IntPtr L, int index)
    {
        Lua lua = State(L);
        CheckRecord(lua, index, "Color");
        return new Color(Field(lua, index, "r", 0), Field(lua, index, "g", 0), Field(lua, index, "b", 0), Field(lua, index, "a", 1));
    }

    /// <summary>
    /// The bytes of a Lua string as they are (no text decoding).
    /// </summary>
    public static LuaStringBuffer GetStringBuffer(IntPtr L, int index)
    {
        Lua lua = State(L);
        if (lua.Type(index) != LuaType.String)
        {
            ArgError(lua, index, "string");
        }
        return new LuaStringBuffer(lua.ToBuffer(index, false));
    }

    /// <summary>
    /// A sequence of numbers (or a C# T[] userdata) as T[].
    /// </summary>
    public static T[] GetArrayNumber<T>(IntPtr L, int index)
    {
        return GetArray<T>(L, index, "array of numbers");
    }

    public static string[] GetArrayString(IntPtr L, int index)
    {
        return GetArray<string>(L, index, "array of strings");
    }

    public static T[] GetArrayObject<T>(IntPtr L, int index)
    {
        return GetArray<T>(L, index, "array of " + typeof(T).Name);
    }

    /// <summary>
    /// Raises "no overload for method 'Class.Method' takes 'n' arguments" unless exactly count
    /// arguments (the receiver included) were passed.
    /// </summary>
    public static void CheckArgsCount(IntPtr L, int count)
    {
        int top = State(L).GetTop();
        if (top != count)
        {
            throw new LuaException(string.Format("no overload for method '{0}' takes '{1}' arguments", CurrentFunction, top));
        }
    }

    /// <summary>
    /// Whether the arguments from slot begin on fit the types, for picking an overload: nil fits
    /// any class, a number fits numeric and enum types, a string fits string and LuaStringBuffer,
    /// a table fits LuaTable, arrays and Vector3, a function fits LuaFunction and delegates, userdata fits
    /// the types its object is an instance of (an imported type fits Type), anything fits object.
    /// </summary>
    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        Lua lua = State(L);
        for (int i = 0; i < types.Length; i++)
        {
            if (!Fits(lua, begin + i, types[i]))
            {
                return false;
            }
        }
        return true;
    }

    static bool Fits(Lua lua, int index, Type t)
    {
        if (t == typeof(object))
        {
            return true;
        }
        switch (lua.Type(index))
        {
            case LuaType.Nil:
            case LuaType.None:
                return !t.IsValueType;
            case LuaType.Number:
                return t.IsEnum || (t.IsPrimitive && t != typeof(bool));
            case LuaType.String:
                return t == typeof(string) || t == typeof(LuaStringBuffer);
            case LuaType.Boolean:
                return t == typeof(bool);
            case LuaType.Table:
                return t == typeof(LuaTable) || t.IsArray || t == typeof(Vector3);
            case LuaType.Function:
                return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
            case LuaType.UserData:
                return t.IsInstanceOfType(ObjectAt(lua, index)) || (t == typeof(Type) && ObjectAt(lua, index) is ProxyType);
            default:
                return false;
        }
    }

    static T[] GetArray<T>(IntPtr L, int index, string expected)
    {
        Lua lua = State(L);
        index = lua.AbsIndex(index);
        LuaType type = lua.Type(index);
        if (type == LuaType.UserData && ObjectAt(lua, index) is T[])
        {
            return (T[])ObjectAt(lua, index);
        }
        if (type != LuaType.Table)
        {
            ArgError(lua, index, expected);
        }
        T[] array = new T[lua.RawLen(index)];
        lua.CheckStack(3);
        for (int i = 0; i < array.Length; i++)
        {
            lua.RawGetInteger(index, i + 1);
            try
            {
                array[i] = (T)GetNetObject(L, lua.GetTop(), typeof(T));
            }
            catch (LuaException)
            {
                throw new LuaException(string.Format("bad argument #{0} to '{1}' ({2} expected, element {3} is a {4} value)", index, CurrentFunction, expected, i + 1, TypeName(lua, -1)));
            }
            finally
            {
                lua.Pop(1);
            }
        }
        return array;
    }

    static void SetField(Lua lua, string key, float value)
    {
        lua.PushNumber(value);
        lua.SetField(-2, key);
    }

    static void CheckRecord(Lua lua, int index, string expected)
    {
        if (lua.Type(index) != LuaType.Table)
        {
            ArgError(lua, index, expected);
        }
    }

    static float Field(Lua lua, int index, string key, float missing)
    {
        index = lua.AbsIndex(index);
        lua.PushString(key);
        LuaType type = lua.RawGet(index);
        float value = type == LuaType.Number ? (float)lua.ToNumber(-1) : missing;
        lua.Pop(1);
        if (type != LuaType.Nil && type != LuaType.Number)
        {
            throw new LuaException(string.Format("bad argument #{0} to '{1}' (field '{2}' must be a number)", index, CurrentFunction, key));
        }
        return value;
    }

    static int NewRef(Lua lua, int index)
    {
        lua.PushCopy(index);
        return lua.Ref(LuaRegistry.Index);
    }

    static string NumberText(Lua lua, int index)
    {
        return lua.IsInteger(index) ? lua.ToInteger(index).ToString(CultureInfo.InvariantCulture) : lua.ToNumber(index).ToString("R", CultureInfo.InvariantCulture);
    }

    static bool IsNull(object o)
    {
        return o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null);
    }

    /// <summary>
    /// The Lua type name of the value, or the C# type name for a bridge userdata.
    /// </summary>
    static string TypeName(Lua lua, int index)
    {
        object o = ObjectAt(lua, index);
        return o != null ? o.GetType().Name : lua.TypeName(index);
    }

    static string MemberName()
    {
        string name = CurrentFunction;
        return name.Substring(name.LastIndexOf('.') + 1);
    }

    static void ArgError(Lua lua, int index, string expected)
    {
        throw new LuaException(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})", index, CurrentFunction, expected, TypeName(lua, index)));
    }
}
