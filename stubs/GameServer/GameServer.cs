// Stand-in for the game server (a test and local-run stand-in, not the real server): TCP on
// 127.0.0.1, speaking the framing and encryption that src/TCPConnect.cs and src/CryptoTools.cs use,
// and echoing every message back.
//
// Wire format: each packet is an 8-byte little-endian header (total length Int16, message type
// Int16, dispatcher id Int32) followed by the body. The client's first packet (type 0) is sent in
// the clear; its body is a 32-byte RC4 key encrypted with RSA (OAEP, SHA-1) under the public key
// in Assets/Resources/rsa_public_key.txt, whose private half is rsa_private_key.pem here. The key's
// first 16 bytes key the client-to-server RC4 stream, its last 16 the server-to-client stream;
// every later packet, header and body, is encrypted with the stream of its direction, one
// continuous stream per connection. Each message is answered with the same type, dispatcher id
// and body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;

public class GameServerStandIn : IDisposable
{
    public const int DefaultPort = 47802;
    const int HeaderSize = 8;
    const int RC4KeySize = 32;

    readonly TcpListener m_listener;
    readonly Thread m_acceptThread;
    readonly List<TcpClient> m_clients = new List<TcpClient>();
    readonly bool m_splitReplies;
    readonly RSA m_rsa = RSA.Create();
    volatile bool m_stopped;

    /// <summary>
    /// Listens on 127.0.0.1 at port (0 picks a free one, see Port). With splitReplies each reply is
    /// written in two parts, the second a moment after the first, so the client reads it in two.
    /// </summary>
    public static GameServerStandIn Start(int port, bool splitReplies = false)
    {
        return new GameServerStandIn(port, splitReplies);
    }

    GameServerStandIn(int port, bool splitReplies)
    {
        using (Stream key = typeof(GameServerStandIn).Assembly.GetManifestResourceStream("rsa_private_key.pem"))
        using (StreamReader reader = new StreamReader(key))
        {
            m_rsa.ImportFromPem(reader.ReadToEnd());
        }
        m_splitReplies = splitReplies;
        m_listener = new TcpListener(IPAddress.Loopback, port);
        m_listener.Start();
        m_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServerStandIn" };
        m_acceptThread.Start();
    }

    public int Port
    {
        get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
    }

    public void Dispose()
    {
        m_stopped = true;
        m_listener.Stop();
        lock (m_clients)
        {
            foreach (TcpClient client in m_clients)
                client.Close();
            m_clients.Clear();
        }
        m_acceptThread.Join();
    }

    void AcceptLoop()
    {
        while (!m_stopped)
        {
            TcpClient client;
            try
            {
                client = m_listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            client.NoDelay = true;
            lock (m_clients)
                m_clients.Add(client);
            new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServerStandIn client" }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] header = ReadExactly(stream, HeaderSize);
            byte[] keyBody = ReadExactly(stream, Length(header) - HeaderSize);
            if (Type(header) != 0)
                throw new InvalidDataException("first packet is of type " + Type(header) + ", not the key packet 0");

            byte[] key = m_rsa.Decrypt(keyBody, RSAEncryptionPadding.OaepSHA1);
            if (key.Length != RC4KeySize)
                throw new InvalidDataException("RC4 key of " + key.Length + " bytes");
            RC4 recv = new RC4(key, 0, RC4KeySize / 2);
            RC4 send = new RC4(key, RC4KeySize / 2, RC4KeySize / 2);

            while (!m_stopped)
            {
                header = ReadExactly(stream, HeaderSize);
                recv.Apply(header, 0, HeaderSize);
                int length = Length(header);
                if (length < HeaderSize)
                    throw new InvalidDataException("packet length " + length);
                byte[] packet = new byte[length];
                Array.Copy(header, packet, HeaderSize);
                byte[] body = ReadExactly(stream, length - HeaderSize);
                recv.Apply(body, 0, body.Length);
                Array.Copy(body, 0, packet, HeaderSize, body.Length);

                send.Apply(packet, 0, packet.Length);
                if (m_splitReplies)
                {
                    int first = packet.Length / 2;
                    stream.Write(packet, 0, first);
                    Thread.Sleep(100);
                    stream.Write(packet, first, packet.Length - first);
                }
                else
                {
                    stream.Write(packet, 0, packet.Length);
                }
            }
        }
        catch (EndOfStreamException)
        {
        }
        catch (Exception ex)
        {
            if (!m_stopped)
                Console.Error.WriteLine("GameServerStandIn: " + ex.Message);
        }
        finally
        {
            lock (m_clients)
                m_clients.Remove(client);
            client.Close();
        }
    }

    static int Length(byte[] header)
    {
        return (ushort)(header[0] | header[1] << 8);
    }

    static int Type(byte[] header)
    {
        return (short)(header[2] | header[3] << 8);
    }

    static byte[] ReadExactly(NetworkStream stream, int count)
    {
        byte[] data = new byte[count];
        stream.ReadExactly(data, 0, count);
        return data;
    }

    /// <summary>The server's own RC4 stream, applied in place.</summary>
    class RC4
    {
        readonly byte[] s = new byte[256];
        int i, j;

        public RC4(byte[] key, int offset, int count)
        {
            for (int n = 0; n < 256; n++)
                s[n] = (byte)n;
            for (int n = 0, k = 0; n < 256; n++)
            {
                k = (k + s[n] + key[offset + n % count]) & 0xFF;
                (s[n], s[k]) = (s[k], s[n]);
            }
        }

        public void Apply(byte[] data, int offset, int count)
        {
            for (int n = offset; n < offset + count; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
                data[n] ^= s[(s[i] + s[j]) & 0xFF];
            }
        }
    }
}

static class GameServerProgram
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServerStandIn.DefaultPort;
        GameServerStandIn.Start(port);
        Console.WriteLine("Game-server stand-in listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }
}
