using System;
using System.Security.Cryptography;

/// <summary>
/// The connection's encryption. GenerateRC4Key makes a random 32-byte key once per run: its first
/// half keys the stream the client sends with, its second half the stream the server answers with.
/// m_encryptRC4Key is that key encrypted with the server's RSA public key
/// (Resources/rsa_public_key.txt, PEM; OAEP with SHA-1); it is the body of the key packet
/// (message type 0), the one packet sent unencrypted. Every later packet is RC4-encrypted whole,
/// header and body, each direction one continuous stream from the start of the connection.
/// ResetRC4Encrypt restarts both streams for the next connection.
/// </summary>
public class CryptoTools
{
    private const int RC4KeySize = 32;

    public static byte[] m_encryptRC4Key;
    public static RC4Encrypt m_recvRC4;
    private static RC4Encrypt m_sendRC4;
    private static byte[] m_rc4Key;

    public static void GenerateRC4Key()
    {
        m_rc4Key = new byte[RC4KeySize];
        RandomNumberGenerator.Fill(m_rc4Key);

        using (RSA rsa = RSA.Create())
        {
            rsa.ImportFromPem(ResMgr.LoadRSAKey());
            m_encryptRC4Key = rsa.Encrypt(m_rc4Key, RSAEncryptionPadding.OaepSHA1);
        }

        ResetRC4Encrypt();
    }

    public static void ResetRC4Encrypt()
    {
        int half = RC4KeySize / 2;
        m_sendRC4 = new RC4Encrypt(new ArraySegment<byte>(m_rc4Key, 0, half).ToArray());
        m_recvRC4 = new RC4Encrypt(new ArraySegment<byte>(m_rc4Key, half, half).ToArray());
    }

    public static byte[] DecryptMessage(RC4Encrypt rc4, byte[] data)
    {
        return rc4.Process(data);
    }

    public static byte[] DecryptMessage(byte[] data)
    {
        return m_recvRC4.Process(data);
    }

    /// <summary>
    /// Encrypts a whole packet, its header of headerSize bytes included: the receiver decrypts the
    /// header first to learn the packet's length.
    /// </summary>
    public static byte[] EncryptMessage(byte[] data, int headerSize)
    {
        return m_sendRC4.Process(data);
    }
}
