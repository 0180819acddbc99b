// Replaces NGUI's UIPanel: the panel a window's widgets are drawn in. No renderer here: it keeps
// the draw order (depth) and the render queue its draw calls start at, which effects read.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public int startingRenderQueue = 3000;
}
