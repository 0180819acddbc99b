/// <summary>
/// One RC4 key stream. Encrypting and decrypting are the same step; each call goes on where the
/// last one stopped. The copy constructor takes a stream's current state, so a header can be tried
/// on a copy and the original kept when the rest of the packet has not arrived.
/// </summary>
public class RC4Encrypt
{
    private byte[] m_state = new byte[256];
    private int m_i;
    private int m_j;

    public RC4Encrypt(byte[] key)
    {
        for (int i = 0; i < 256; i++)
        {
            m_state[i] = (byte)i;
        }

        int j = 0;
        for (int i = 0; i < 256; i++)
        {
            j = (j + m_state[i] + key[i % key.Length]) & 0xFF;
            Swap(i, j);
        }
    }

    public RC4Encrypt(RC4Encrypt other)
    {
        System.Array.Copy(other.m_state, m_state, 256);
        m_i = other.m_i;
        m_j = other.m_j;
    }

    public byte[] Process(byte[] data)
    {
        byte[] result = new byte[data.Length];
        for (int n = 0; n < data.Length; n++)
        {
            m_i = (m_i + 1) & 0xFF;
            m_j = (m_j + m_state[m_i]) & 0xFF;
            Swap(m_i, m_j);
            result[n] = (byte)(data[n] ^ m_state[(m_state[m_i] + m_state[m_j]) & 0xFF]);
        }
        return result;
    }

    private void Swap(int a, int b)
    {
        byte t = m_state[a];
        m_state[a] = m_state[b];
        m_state[b] = t;
    }
}
