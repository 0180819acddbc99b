/*
 * Checks BinaryHelper's byte layout and read-back, ResMap saving and loading (including data that
 * lacks its trailing version) and how ResMap.CheckWith picks entries. Each test builds its own
 * objects, and the only shared resource is a temp file that is deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class BinaryTests
{
    [Fact]
    public void BinaryHelperRoundTripsEachTypeInItsLayout()
    {
        BinaryHelper writer = new BinaryHelper();
        writer.Write(0x01020304);
        writer.Write(uint.MaxValue);
        writer.Write(-5L);
        writer.Write("hé");
        writer.Write(new byte[] { 9, 8 });
        byte[] bytes = writer.GetBytes();

        // Integers are written little-endian, so 0x01020304 comes out as 4, 3, 2, 1.
        Assert.Equal(new byte[] { 4, 3, 2, 1 }, bytes.Take(4));
        // The string starts at offset 16 (int 4 + uint 4 + long 8) with a four-byte length of 3.
        // That is the UTF-8 byte count, since é takes two bytes, and those bytes follow.
        Assert.Equal(new byte[] { 3, 0, 0, 0, (byte)'h', 0xC3, 0xA9 }, bytes.Skip(16).Take(7));
        // The byte array adds the same four-byte length plus its two bytes, so the total is 4 + 4
        // + 8 + 7 + 6 = 29.
        Assert.Equal(4 + 4 + 8 + 7 + 6, bytes.Length);

        BinaryHelper reader = new BinaryHelper(bytes);
        Assert.Equal(0x01020304, reader.ReadInt());
        Assert.Equal(uint.MaxValue, reader.ReadUInt());
        Assert.Equal(-5L, reader.ReadLong());
        Assert.Equal("hé", reader.ReadString());
        Assert.Equal(new byte[] { 9, 8 }, reader.ReadBytes());

        // The length prefix claims five bytes but only two follow, so ReadBytes must throw rather
        // than return a short array.
        BinaryHelper truncated = new BinaryHelper(new byte[] { 5, 0, 0, 0, 1, 2 });
        Assert.Throws<EndOfStreamException>(() => truncated.ReadBytes());
    }

    [Fact]
    public void ResMapSavedAndLoadedKeepsItsEntries()
    {
        string file = Path.GetTempFileName();
        try
        {
            ResMap saved = new ResMap();
            // A CRC above int.MaxValue checks that the value stays unsigned through save and load.
            saved.Add("Lua.res", 0xFFFFFFF0, 1234);
            saved.Add("Table.res", 42, 7);
            saved.Save(file);

            ResMap loaded = new ResMap();
            loaded.Load(file);
            Assert.Equal(2, loaded.Count());
            Assert.Equal(0xFFFFFFF0, loaded.m_map["Lua.res"].crc);
            Assert.Equal(1234, loaded.m_map["Lua.res"].length);
            Assert.Equal(42u, loaded.m_map["Table.res"].crc);
            Assert.True(loaded.Version > 0);

            // After the last eight bytes are cut off, Load still reads both entries and leaves
            // Version at 0, so data without the version trailer is accepted.
            byte[] withoutVersion = File.ReadAllBytes(file).SkipLast(8).ToArray();
            ResMap old = new ResMap();
            old.Load(withoutVersion);
            Assert.Equal(2, old.Count());
            Assert.Equal(0, old.Version);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void CheckWithListsOnlyNewAndChangedFiles()
    {
        ResMap local = new ResMap();
        local.Add("same.res", 1, 10);
        local.Add("changed.res", 2, 10);
        local.Add("onlyLocal.res", 3, 10);
        ResMap remote = new ResMap();
        remote.Add("same.res", 1, 99);
        remote.Add("changed.res", 5, 10);
        remote.Add("new.res", 6, 10);

        // same.res differs only in length (10 against 99) and is left out, so the name and the CRC
        // alone decide. onlyLocal.res is missing remotely and is left out too, while changed.res
        // carries the remote CRC of 5.
        ResMap diff = local.CheckWith(remote);

        Assert.Equal(new[] { "changed.res", "new.res" }, diff.m_map.Keys.OrderBy(k => k));
        Assert.Equal(5u, diff.m_map["changed.res"].crc);
    }
}
