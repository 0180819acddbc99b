// Replaces NGUI's UICamera: the component on the camera that draws the UI. currentCamera is the
// camera of the last UICamera to wake; currentTouch is the one pointer of the stand-in, whose
// clickNotification says whether its press still ends in a click.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
    }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    void Awake()
    {
        currentCamera = GetComponent<Camera>();
    }
}
