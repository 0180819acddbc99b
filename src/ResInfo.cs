/// <summary>
/// One file's entry in a ResMap: its crc, then its length in bytes.
/// </summary>
public class ResInfo
{
    public uint crc;
    public int length;

    public ResInfo()
    {
    }

    public ResInfo(uint crc, int length)
    {
        this.crc = crc;
        this.length = length;
    }

    public void Read(BinaryHelper reader)
    {
        crc = reader.ReadUInt();
        length = reader.ReadInt();
    }

    public void Write(BinaryHelper writer)
    {
        writer.Write(crc);
        writer.Write(length);
    }
}
