using System;
using System.IO;

namespace NGE.Network
{
    /// <summary>
    /// One outgoing message. Header (HeaderSize bytes, little-endian): total packet length as Int16,
    /// message type as Int16, dispatcher id as Int32 (0 from the client); the body follows.
    /// </summary>
    public class Packet
    {
        public const int HeaderSize = 8;

        private MemoryStream m_stream = new MemoryStream();

        public BinaryWriter Writer { get; private set; }

        public Packet(int msgType)
        {
            Writer = new BinaryWriter(m_stream);
            Writer.Write((short)0);
            Writer.Write((short)msgType);
            Writer.Write(0);
        }

        /// <summary>
        /// Header and body, with the header's total length filled in.
        /// </summary>
        public byte[] ToArray()
        {
            Writer.Flush();
            byte[] data = m_stream.ToArray();
            if (data.Length > short.MaxValue)
            {
                throw new InvalidOperationException("packet of " + data.Length + " bytes does not fit its Int16 length");
            }
            data[0] = (byte)data.Length;
            data[1] = (byte)(data.Length >> 8);
            return data;
        }
    }
}
