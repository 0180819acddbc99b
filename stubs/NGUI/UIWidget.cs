// Replaces NGUI's UIWidget and UILabel: a UI element's colour, alpha and size, and a label's text.
// No renderer: they keep what is set, for the code and the Animated* components that drive them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}
