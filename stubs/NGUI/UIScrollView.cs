// Replaces NGUI's UIScrollView, UICenterOnClick and UIDragDropContainer: the scroll view a list
// helper lays its items under, the marker that centres a clicked item in it, and a drop area with
// the transform that dropped items are moved under.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}

public class UICenterOnClick : MonoBehaviour
{
}

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}
