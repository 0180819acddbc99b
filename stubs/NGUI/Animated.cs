// Replaces NGUI's AnimatedAlpha, AnimatedColor and AnimatedWidget: values an animation drives,
// copied each late update onto the UIWidget of their GameObject.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    void LateUpdate()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = alpha;
        }
    }
}

public class AnimatedColor : MonoBehaviour
{
    public Color color = Color.white;

    void LateUpdate()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = color;
        }
    }
}

public class AnimatedWidget : MonoBehaviour
{
    public float width = 100f;
    public float height = 100f;

    void LateUpdate()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.width = Mathf.RoundToInt(width);
            widget.height = Mathf.RoundToInt(height);
        }
    }
}
