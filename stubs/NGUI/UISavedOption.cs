// Replaces NGUI's UISavedOption: saves the current value of the control on its GameObject in
// PlayerPrefs under keyName (the GameObject's name when keyName is empty). The control is the
// component whose public field or property "value" has the saved kind: a string selection, a bool
// state (saved as 1 or 0) or a float progress.
using System;
using UnityEngine;

public class UISavedOption : MonoBehaviour
{
    public string keyName;

    string key
    {
        get { return string.IsNullOrEmpty(keyName) ? name : keyName; }
    }

    public void SaveSelection()
    {
        object value = CurrentValue(typeof(string));
        if (value != null)
        {
            PlayerPrefs.SetString(key, (string)value);
        }
    }

    public void SaveState()
    {
        object value = CurrentValue(typeof(bool));
        if (value != null)
        {
            PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
        }
    }

    public void SaveProgress()
    {
        object value = CurrentValue(typeof(float));
        if (value != null)
        {
            PlayerPrefs.SetFloat(key, (float)value);
        }
    }

    object CurrentValue(Type type)
    {
        foreach (Component c in GetComponents<Component>())
        {
            PropertyReference control = new PropertyReference(c, "value");
            if (control.GetPropertyType() == type)
            {
                return control.Get();
            }
        }
        return null;
    }
}
