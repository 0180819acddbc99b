// Replaces NGUI's UIToggledComponents: two lists of components a toggle switches. It is on while
// the first of activate is enabled (or, with activate empty, while the first of deactivate is
// disabled); Toggle turns it over: on enables activate and disables deactivate, off the reverse.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledComponents : MonoBehaviour
{
    public List<MonoBehaviour> activate = new List<MonoBehaviour>();
    public List<MonoBehaviour> deactivate = new List<MonoBehaviour>();

    public void Toggle()
    {
        bool on = !IsOn();
        foreach (MonoBehaviour mb in activate)
        {
            if (mb != null)
            {
                mb.enabled = on;
            }
        }
        foreach (MonoBehaviour mb in deactivate)
        {
            if (mb != null)
            {
                mb.enabled = !on;
            }
        }
    }

    bool IsOn()
    {
        if (activate.Count > 0 && activate[0] != null)
        {
            return activate[0].enabled;
        }
        return deactivate.Count > 0 && deactivate[0] != null && !deactivate[0].enabled;
    }
}
