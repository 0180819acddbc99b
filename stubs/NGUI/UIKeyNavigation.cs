// Replaces NGUI's UIKeyNavigation and UIButtonKeys: the objects selected when a key moves the
// selection from this one, and the older component that named them as UIButtonKeys; Upgrade
// carries those into the UIKeyNavigation fields.
using UnityEngine;

public class UIKeyNavigation : MonoBehaviour
{
    public GameObject onUp;
    public GameObject onDown;
    public GameObject onLeft;
    public GameObject onRight;
    public GameObject onClick;
}

public class UIButtonKeys : UIKeyNavigation
{
    public UIButtonKeys selectOnClick;
    public UIButtonKeys selectOnUp;
    public UIButtonKeys selectOnDown;
    public UIButtonKeys selectOnLeft;
    public UIButtonKeys selectOnRight;

    public void Upgrade()
    {
        onClick = Pick(onClick, selectOnClick);
        onUp = Pick(onUp, selectOnUp);
        onDown = Pick(onDown, selectOnDown);
        onLeft = Pick(onLeft, selectOnLeft);
        onRight = Pick(onRight, selectOnRight);
    }

    static GameObject Pick(GameObject current, UIButtonKeys legacy)
    {
        return legacy != null ? legacy.gameObject : current;
    }
}
