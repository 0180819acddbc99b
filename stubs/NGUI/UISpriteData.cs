// Replaces NGUI's UISpriteData: one sprite of an atlas, its rectangle in the texture, its border
// (the edges kept unscaled when sliced) and its padding (empty space trimmed around it), in pixels.
public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;

    public bool hasBorder
    {
        get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; }
    }

    public bool hasPadding
    {
        get { return (paddingLeft | paddingRight | paddingTop | paddingBottom) != 0; }
    }

    public void SetRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public void SetPadding(int left, int right, int top, int bottom)
    {
        paddingLeft = left;
        paddingRight = right;
        paddingTop = top;
        paddingBottom = bottom;
    }

    public void SetBorder(int left, int right, int top, int bottom)
    {
        borderLeft = left;
        borderRight = right;
        borderTop = top;
        borderBottom = bottom;
    }

    /// <summary>
    /// Takes name, rectangle, border and padding of sd; a null sd changes nothing.
    /// </summary>
    public void CopyFrom(UISpriteData sd)
    {
        if (sd == null)
        {
            return;
        }
        name = sd.name;
        SetRect(sd.x, sd.y, sd.width, sd.height);
        SetPadding(sd.paddingLeft, sd.paddingRight, sd.paddingTop, sd.paddingBottom);
        CopyBorderFrom(sd);
    }

    /// <summary>
    /// Takes only the border of sd; a null sd changes nothing.
    /// </summary>
    public void CopyBorderFrom(UISpriteData sd)
    {
        if (sd == null)
        {
            return;
        }
        SetBorder(sd.borderLeft, sd.borderRight, sd.borderTop, sd.borderBottom);
    }
}
