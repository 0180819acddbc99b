// Replaces NGUI's PropertyReference: names a public field or property of a component and gets or
// sets it by reflection, converting the value to the member's type.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class PropertyReference
{
    Component mTarget;
    string mName;
    FieldInfo mField;
    PropertyInfo mProperty;

    public PropertyReference()
    {
    }

    public PropertyReference(Component target, string fieldName)
    {
        mTarget = target;
        mName = fieldName;
    }

    public Component target
    {
        get { return mTarget; }
        set { mTarget = value; Reset(); }
    }

    public string name
    {
        get { return mName; }
        set { mName = value; Reset(); }
    }

    public bool isValid
    {
        get { return mTarget != null && !string.IsNullOrEmpty(mName); }
    }

    /// <summary>
    /// Whether the target is there and, when it is a Behaviour, enabled.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Behaviour behaviour = mTarget as Behaviour;
            return behaviour != null ? behaviour.enabled : mTarget != null;
        }
    }

    /// <summary>
    /// The type of the named member, or typeof(void) when the target has no such member.
    /// </summary>
    public Type GetPropertyType()
    {
        if (!Cache())
        {
            return typeof(void);
        }
        return mField != null ? mField.FieldType : mProperty.PropertyType;
    }

    public override bool Equals(object obj)
    {
        PropertyReference other = obj as PropertyReference;
        return other != null && mTarget == other.mTarget && mName == other.mName;
    }

    public override int GetHashCode()
    {
        int targetHash = mTarget != null ? mTarget.GetHashCode() : 0;
        int nameHash = mName != null ? mName.GetHashCode() : 0;
        return targetHash ^ nameHash;
    }

    /// <summary>
    /// Writes value, converted to the member's type; false when the member is missing or
    /// read-only or the value does not convert.
    /// </summary>
    public bool Set(object value)
    {
        if (!Cache())
        {
            return false;
        }
        Type to = GetPropertyType();
        if (!Convert(ref value, value != null ? value.GetType() : to, to))
        {
            return false;
        }
        if (mField != null)
        {
            if (mField.IsInitOnly || mField.IsLiteral)
            {
                return false;
            }
            mField.SetValue(mTarget, value);
            return true;
        }
        if (!mProperty.CanWrite)
        {
            return false;
        }
        mProperty.SetValue(mTarget, value, null);
        return true;
    }

    public void Set(Component target, string methodName)
    {
        mTarget = target;
        mName = methodName;
        Reset();
    }

    public void Clear()
    {
        mTarget = null;
        mName = null;
        Reset();
    }

    /// <summary>
    /// Forgets the member found by the last lookup, so the next use looks it up again.
    /// </summary>
    public void Reset()
    {
        mField = null;
        mProperty = null;
    }

    public override string ToString()
    {
        return ToString(mTarget, mName) ?? "[none]";
    }

    /// <summary>
    /// "Type.property" for the component's class, just the class name without a property, and
    /// null without a component.
    /// </summary>
    public static string ToString(Component comp, string property)
    {
        if (comp == null)
        {
            return null;
        }
        string type = comp.GetType().Name;
        return string.IsNullOrEmpty(property) ? type : type + "." + property;
    }

    /// <summary>
    /// The member's value, or null when there is no readable member.
    /// </summary>
    public object Get()
    {
        if (!Cache())
        {
            return null;
        }
        if (mField != null)
        {
            return mField.GetValue(mTarget);
        }
        return mProperty.CanRead ? mProperty.GetValue(mTarget, null) : null;
    }

    /// <summary>
    /// Whether values of type from can become values of type to: the same or a derived type, any
    /// type to string, and between numbers, bools, enums and strings.
    /// </summary>
    public static bool Convert(Type from, Type to)
    {
        if (to == null || from == null)
        {
            return false;
        }
        return to.IsAssignableFrom(from) || to == typeof(string) || (IsConvertible(from) && IsConvertible(to));
    }

    /// <summary>
    /// Whether value can become a value of type to; null can become any reference type.
    /// </summary>
    public static bool Convert(object value, Type to)
    {
        if (value == null)
        {
            return to != null && !to.IsValueType;
        }
        return Convert(ref value, value.GetType(), to);
    }

    /// <summary>
    /// Converts value, of type from, to type to in place (numbers and strings with the invariant
    /// culture, enums by name or number); false, with value unchanged, when it cannot.
    /// </summary>
    public static bool Convert(ref object value, Type from, Type to)
    {
        if (value == null)
        {
            return to != null && !to.IsValueType;
        }
        if (!Convert(from, to))
        {
            return false;
        }
        if (to.IsInstanceOfType(value))
        {
            return true;
        }
        try
        {
            if (to == typeof(string))
            {
                value = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else if (to.IsEnum)
            {
                value = value is string
                    ? Enum.Parse(to, (string)value, true)
                    : Enum.ToObject(to, System.Convert.ChangeType(value, Enum.GetUnderlyingType(to), CultureInfo.InvariantCulture));
            }
            else
            {
                value = System.Convert.ChangeType(value, to, CultureInfo.InvariantCulture);
            }
            return true;
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
        {
            return false;
        }
    }

    static bool IsConvertible(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
    }

    bool Cache()
    {
        if (mField != null || mProperty != null)
        {
            return true;
        }
        if (!isValid)
        {
            return false;
        }
        Type type = mTarget.GetType();
        mField = type.GetField(mName, BindingFlags.Instance | BindingFlags.Public);
        if (mField == null)
        {
            mProperty = type.GetProperty(mName, BindingFlags.Instance | BindingFlags.Public);
        }
        return mField != null || mProperty != null;
    }
}
