/*
 * Tests for the NGUI pieces the game uses: ByteReader parsing of key-value text and CSV rows,
 * UISpriteData copying, PropertyReference and PropertyBinding converting between properties of
 * different types, a UIPlayTween driven frame by frame through Engine.Step, and a UISpriteData
 * reached from Lua. Each test that builds a GameObject destroys it in a finally block, so a
 * failing assert leaves nothing behind for the next test.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void ByteReaderReadsDictionaryAndCsvRows()
    {
        // The asserts expect ReadDictionary to skip the byte-order mark, trim keys and values, and
        // drop blank lines, lines without '=' and the line with an empty key. Only the first '='
        // splits a line, so b maps to x=y, and the later a=2 replaces a = 1.
        byte[] dict = Encoding.UTF8.GetBytes("\uFEFFa = 1\r\n\nno pair\n = lost\nb=x=y\na=2");
        Dictionary<string, string> d = new ByteReader(dict).ReadDictionary();
        Assert.Equal(new Dictionary<string, string> { { "a", "2" }, { "b", "x=y" } }, d);

        // Row one has a quoted field holding a comma and doubled quotes. The blank line is
        // skipped, and row two's quoted field spans a newline and keeps an empty middle field.
        ByteReader csv = new ByteReader(Encoding.UTF8.GetBytes("id,\"x, \"\"y\"\"\",3\r\n\n\"two\nlines\",,z\n"));
        Assert.Equal(new[] { "id", "x, \"y\"", "3" }, csv.ReadCSV());
        Assert.Equal(new[] { "two\nlines", "", "z" }, csv.ReadCSV());
        Assert.Null(csv.ReadCSV());
        Assert.False(csv.canRead);
    }

    [Fact]
    public void SpriteDataCopiesAndReportsBorderAndPadding()
    {
        UISpriteData a = new UISpriteData();
        a.name = "a";
        a.SetRect(1, 2, 30, 40);
        Assert.False(a.hasBorder || a.hasPadding);
        a.SetBorder(0, 0, 0, 4);
        a.SetPadding(0, 2, 0, 0);
        Assert.True(a.hasBorder && a.hasPadding);

        UISpriteData border = new UISpriteData();
        // CopyBorderFrom carries only the border, so the copy has no padding and its width stays
        // 0.
        border.CopyBorderFrom(a);
        Assert.Equal(4, border.borderBottom);
        Assert.True(border.hasBorder);
        Assert.False(border.hasPadding);
        Assert.Equal(0, border.width);

        UISpriteData all = new UISpriteData();
        all.CopyFrom(a);
        all.CopyFrom(null);
        Assert.Equal(new object[] { "a", 1, 2, 30, 40, 2, 4 }, new object[] { all.name, all.x, all.y, all.width, all.height, all.paddingRight, all.borderBottom });
    }

    [Fact]
    public void PropertyReferenceGetsSetsAndConverts()
    {
        GameObject go = new GameObject("ngui-ref");
        try
        {
            UILabel label = go.AddComponent<UILabel>();
            PropertyReference width = new PropertyReference(label, "width");
            // A double and the string "13" are both converted to the int width. An unparsable
            // string makes Set return false and leaves 13 in place.
            Assert.True(width.Set(12.0));
            Assert.True(width.Set("13"));
            Assert.Equal(13, label.width);
            Assert.False(width.Set("wide"));
            Assert.Equal(13, width.Get());
            Assert.Equal(typeof(int), width.GetPropertyType());

            PropertyReference alpha = new PropertyReference(label, "alpha");
            Assert.True(alpha.Set(0.5));
            Assert.Equal(0.5f, label.color.a);
            Assert.True(new PropertyReference(label, "text").Set(7));
            Assert.Equal("7", label.text);

            // A property without a setter and a name the label lacks both make Set return false,
            // and Get on the missing name returns null.
            Assert.False(new PropertyReference(label, "gameObject").Set(null));
            Assert.False(new PropertyReference(label, "missing").Set(1));
            Assert.Null(new PropertyReference(label, "missing").Get());

            // The Type overload only reports whether a conversion is possible. The ref overload
            // also converts, here by parsing an enum member name.
            Assert.True(PropertyReference.Convert(typeof(Vector3), typeof(string)));
            Assert.False(PropertyReference.Convert(typeof(Vector3), typeof(int)));
            Assert.False(PropertyReference.Convert("x", typeof(float)));
            object value = "Reverse";
            Assert.True(PropertyReference.Convert(ref value, typeof(string), typeof(AnimationOrTween.Direction)));
            Assert.Equal(AnimationOrTween.Direction.Reverse, value);
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void PropertyBindingCopiesInItsDirection()
    {
        GameObject go = new GameObject("ngui-binding");
        try
        {
            UIWidget a = go.AddComponent<UIWidget>();
            UILabel b = go.AddComponent<UILabel>();
            PropertyBinding binding = go.AddComponent<PropertyBinding>();
            binding.source.Set(a, "width");
            binding.target.Set(b, "text");
            a.width = 5;
            // With the default direction, the int width flows into the string text as "5".
            binding.UpdateTarget();
            Assert.Equal("5", b.text);

            binding.direction = PropertyBinding.Direction.TargetUpdatesSource;
            b.text = "8";
            // With the direction reversed, the same call parses the target text back into the int
            // width.
            binding.UpdateTarget();
            Assert.Equal(8, a.width);

            binding.direction = PropertyBinding.Direction.BiDirectional;
            // In BiDirectional mode a change on one side only is copied to the other side. When
            // both sides changed before a call, the asserts expect the source to win, which resets
            // text to "10".
            binding.UpdateTarget();
            b.text = "9";
            binding.UpdateTarget();
            Assert.Equal(9, a.width);
            a.width = 10;
            b.text = "11";
            binding.UpdateTarget();
            Assert.Equal("10", b.text);
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void PlayTweenRunsItsTweensAndFiresOnFinishedOnce()
    {
        GameObject go = new GameObject("ngui-tween");
        try
        {
            TweenRotation tween = go.AddComponent<TweenRotation>();
            tween.to = new Vector3(0f, 90f, 0f);
            tween.duration = 0.1f;
            UIPlayTween play = go.AddComponent<UIPlayTween>();
            int finished = 0;
            EventDelegate.Callback onFinished = () => finished++;
            EventDelegate.Add(play.onFinished, onFinished);
            // The same callback is added twice, yet the count of 1 below expects it to fire only
            // once.
            EventDelegate.Add(play.onFinished, onFinished);

            play.Play(true);
            Engine.Step();
            Engine.Step();
            Assert.Equal(0, finished);
            // Two frames in, the rotation is only part of the way to 90 degrees about y. Turning
            // forward (0, 0, 1) the full 90 degrees gives x = 1, which is checked after six more
            // frames.
            Assert.InRange((go.transform.localRotation * Vector3.forward).x, 0.02f, 0.999f);
            for (int i = 0; i < 6; i++)
            {
                Engine.Step();
            }
            Assert.Equal(1, finished);
            Assert.Equal(1f, (go.transform.localRotation * Vector3.forward).x, 3);
            Assert.False(tween.enabled);
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void LuaReadsAndWritesAWrappedNguiField()
    {
        // Lua numbers come back as doubles, so the int fields read as 5.0 and 3.0.
        object[] r = TestHost.Lua.DoString("local d = UISpriteData.New(); d.x = 5; d:SetBorder(0, 0, 0, 3); return d.x, d.hasBorder, d.borderBottom");
        Assert.Equal(new object[] { 5.0, true, 3.0 }, r);
    }
}
