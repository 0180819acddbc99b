// Replaces NGUI's UIDragCamera and UIDraggableCamera: a UI element that drags a camera, and the
// camera it drags.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}
