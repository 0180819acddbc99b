// Replaces NGUI's BMFont and BMGlyph: a bitmap font's settings and its glyphs, each a rectangle of
// the font texture with the offset it is drawn at. The font keeps, finds, clears and trims them.
using System.Collections.Generic;

public class BMGlyph
{
    public int index;
    public int x;
    public int y;
    public int width;
    public int height;
    public int offsetX;
    public int offsetY;
}

public class BMFont
{
    public int charSize;
    public int baseOffset;
    public int texWidth;
    public int texHeight;
    public string spriteName;

    List<BMGlyph> mGlyphs = new List<BMGlyph>();

    public bool isValid
    {
        get { return mGlyphs.Count != 0; }
    }

    public int glyphCount
    {
        get { return mGlyphs.Count; }
    }

    public List<BMGlyph> glyphs
    {
        get { return mGlyphs; }
    }

    public BMGlyph GetGlyph(int index)
    {
        return GetGlyph(index, false);
    }

    /// <summary>
    /// The glyph of that character index; when there is none, a new empty one is kept and
    /// returned if createIfMissing, else null.
    /// </summary>
    public BMGlyph GetGlyph(int index, bool createIfMissing)
    {
        foreach (BMGlyph glyph in mGlyphs)
        {
            if (glyph.index == index)
            {
                return glyph;
            }
        }
        if (!createIfMissing)
        {
            return null;
        }
        BMGlyph created = new BMGlyph();
        created.index = index;
        mGlyphs.Add(created);
        return created;
    }

    public void Clear()
    {
        mGlyphs.Clear();
    }

    /// <summary>
    /// Cuts every glyph down to the texture area xMin..xMax, yMin..yMax (y down), moving its draw
    /// offset by what was cut from its left and top; glyphs left with nothing are dropped.
    /// </summary>
    public void Trim(int xMin, int yMin, int xMax, int yMax)
    {
        for (int i = mGlyphs.Count - 1; i >= 0; i--)
        {
            BMGlyph glyph = mGlyphs[i];
            int left = System.Math.Max(glyph.x, xMin);
            int top = System.Math.Max(glyph.y, yMin);
            int right = System.Math.Min(glyph.x + glyph.width, xMax);
            int bottom = System.Math.Min(glyph.y + glyph.height, yMax);
            if (right <= left || bottom <= top)
            {
                mGlyphs.RemoveAt(i);
                continue;
            }
            glyph.offsetX += left - glyph.x;
            glyph.offsetY += top - glyph.y;
            glyph.x = left;
            glyph.y = top;
            glyph.width = right - left;
            glyph.height = bottom - top;
        }
    }
}
