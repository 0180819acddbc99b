// Replaces NGUI's UIToggledObjects: the list of GameObjects a toggle switches on
// (ResMgr.AddToggleObjects adds to it).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
}
