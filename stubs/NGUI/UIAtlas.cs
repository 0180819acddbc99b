// Replaces NGUI's UIAtlas: the component of an atlas prefab that ResMgr.LoadUIAtlas hands out.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
