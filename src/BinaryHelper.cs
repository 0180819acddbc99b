/*
 * Serializes values into one MemoryStream and reads them back, with a BinaryReader always attached
 * and a BinaryWriter only when the stream accepts writes. Reader and writer share the stream's
 * single position, so values must be read back in the order they were written. Strings and byte
 * arrays both go through the count-prefixed pair Write(byte[]) and ReadBytes.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads and writes the game's binary files (res.ver, the Lua and table bundles). Little-endian:
/// int and uint 4 bytes, long 8, short 2, float 4, double 8, bool 1, byte 1; a string is an Int32
/// byte count followed by its UTF-8 bytes, a byte array an Int32 count followed by the bytes.
/// </summary>
public class BinaryHelper
{
    private MemoryStream m_stream;
    private BinaryReader m_reader;
    private BinaryWriter m_writer;

    public BinaryHelper()
        : this(new MemoryStream())
    {
    }

    /// <summary>
    /// The stream is made read-only, so any Write on a helper built from bytes throws
    /// InvalidOperationException through Writer.
    /// </summary>
    public BinaryHelper(byte[] bytes)
        : this(new MemoryStream(bytes, false))
    {
    }

    public BinaryHelper(LuaStringBuffer buffer)
        : this(buffer.buffer)
    {
    }

    private BinaryHelper(MemoryStream stream)
    {
        m_stream = stream;
        m_reader = new BinaryReader(stream, Encoding.UTF8);
        if (stream.CanWrite)
        {
            m_writer = new BinaryWriter(stream, Encoding.UTF8);
        }
    }

    public MemoryStream InnerStream
    {
        get { return m_stream; }
    }

    public byte[] GetBytes()
    {
        // ToArray returns every byte in the stream, whatever the current position.
        return m_stream.ToArray();
    }

    public void Write(int value) { Writer.Write(value); }
    public void Write(uint value) { Writer.Write(value); }
    public void Write(long value) { Writer.Write(value); }
    public void Write(double value) { Writer.Write(value); }

    public void Write(string value)
    {
        // A string takes the byte-array layout, so ReadString undoes it by decoding the bytes
        // ReadBytes returns.
        Write(Encoding.UTF8.GetBytes(value));
    }

    public void Write(byte[] value)
    {
        Writer.Write(value.Length);
        Writer.Write(value);
    }

    public int ReadInt() { return m_reader.ReadInt32(); }
    public long ReadLong() { return m_reader.ReadInt64(); }
    public uint ReadUInt() { return m_reader.ReadUInt32(); }
    public float ReadFloat() { return m_reader.ReadSingle(); }
    public bool ReadBool() { return m_reader.ReadBoolean(); }
    public byte ReadByte() { return m_reader.ReadByte(); }
    public short ReadShort() { return m_reader.ReadInt16(); }

    public string ReadString()
    {
        return Encoding.UTF8.GetString(ReadBytes());
    }

    public byte[] ReadBytes()
    {
        int count = m_reader.ReadInt32();
        // The count is checked against the bytes left, so bad data throws instead of yielding a
        // short array; for example, a count of 10 with 6 bytes remaining fails here.
        if (count < 0 || count > m_stream.Length - m_stream.Position)
        {
            throw new EndOfStreamException("BinaryHelper: length " + count + " runs past the end of the data");
        }
        return m_reader.ReadBytes(count);
    }

    private BinaryWriter Writer
    {
        get
        {
            if (m_writer == null)
            {
                throw new InvalidOperationException("BinaryHelper: made for reading, not writing");
            }
            return m_writer;
        }
    }
}
