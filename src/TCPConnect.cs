/*
 * Runs a TCP client over one IPv4 socket: Connect resolves the host and waits up to five seconds
 * for the connection, and asynchronous socket callbacks then receive, decrypt and split incoming
 * bytes into MsgInfo packets, while Send frames and optionally encrypts outgoing ones. Callbacks
 * only record a pending state; ChangeState_FixedUpdate must be called repeatedly to apply it,
 * raise the matching event and start receiving. Received bytes share one buffer whose unconsumed
 * tail is moved to the front before the next read, and the receive RC4 state in CryptoTools
 * advances only past whole packets.
 */
using System;
using System.Net;
using System.Net.Sockets;
using NGE.Network;
using System.IO;
using UnityEngine;

public class TCPConnect
{
    private const int BufferSize = 1024 * 32;
    private Socket m_connect = null;

	public delegate void NetCallback();
	public delegate void ReceiveDataCallback(MsgInfo packet);
	public NetCallback OnNetConnected;
	public NetCallback OnNetConnectFail;
	public NetCallback OnNetDisconnect;
	public NetCallback OnNetClosed;

	public TCPConnect(){
	}

    public ENNetState NetState { get; private set; }
    private ENNetState m_newState { get; set; }

    /// <summary>
    /// Only records the state, so socket callbacks on other threads never raise events directly.
    /// </summary>
    private void ChangeState(ENNetState newState)
    {
        m_newState = newState;
    }

    /// <summary>
    /// Applies the pending state and fires its event once; repeated calls with no new state return
    /// early, so each transition fires one event.
    /// </summary>
    public void ChangeState_FixedUpdate()
    {
        if (NetState == m_newState)
            return;

        try {
            NetState = m_newState;
            switch (NetState)
            {
                case ENNetState.enNone: break;
                case ENNetState.enConnected:
                    {
                        if(OnNetConnected != null)
                            OnNetConnected();

                        // Receiving starts only here, after NetState is enConnected, because
                        // Receive_impl refuses to read in any other state.
                        Receive(0);
                    }
                    break;
                case ENNetState.enConnectFail:
                    {
                        if(OnNetConnectFail != null)
                            OnNetConnectFail();
                    }
                    break;
                case ENNetState.enDisconnected:
                    {
                        if(OnNetDisconnect != null)
                            OnNetDisconnect();
                    }
                    break;
                case ENNetState.enClosed:
                    {
                        if(OnNetClosed != null) 
                            OnNetClosed();
                    }
                    break;

                default:
                    break;
            }
        }
        catch (Exception ex)
        {
			Debug.LogError(ex);
        }
    }

    public void Connect(string hostName, int port)
    {
		Debug.Log(hostName + ":" + port);

        ChangeState(ENNetState.enNone);

        // Only the first IPv4 address is tried; if there is none, no connection is attempted and
        // the state stays enNone.
        foreach (IPAddress ip in Dns.GetHostAddresses(hostName))
        {
            if (ip.AddressFamily != AddressFamily.InterNetwork)
                continue;

            Connect_impl(ip, port);
            break;
        }
    }

    private void Connect_impl(IPAddress addr, int port)
    {
        CreateConnect();

        IAsyncResult ret = m_connect.BeginConnect(new IPEndPoint(addr, port), new AsyncCallback(OnConnected), m_connect);

        // Blocks the caller for up to 5000 ms; on timeout the socket is cleared before closing so
        // a late OnConnected sees a different socket and returns.
        bool success = ret.AsyncWaitHandle.WaitOne(5 * 1000, true);
        if (!success) // success == false -> not connected
        {
            Socket socket = m_connect;
            m_connect = null;
            socket.Close();
			Debug.Log("Failed to Connect server.");

            ChangeState(ENNetState.enConnectFail);
        }
    }

    private void OnConnected(IAsyncResult rs)
    {
        try
        {
            Socket socket = rs.AsyncState as Socket;
            // Drops results from a socket that has since been closed or replaced.
            if (socket != m_connect)
                return;

            if (null != socket)
                socket.EndConnect(rs);

            ChangeState(ENNetState.enConnected);
        }
        catch (Exception ex)
        {
			ChangeState(ENNetState.enDisconnected);
			CloseConnect ();
	
			Debug.LogError(ex);
        }
    }

	/// <summary>
	/// Number of leftover bytes at the front of m_receiveBuffer that belong to a packet not yet
	/// complete.
	/// </summary>
	private int m_bufferOffset; //0 !! m_receiveBuffer.Length - 1
	public ReceiveDataCallback OnReceiveDataCall;
	private byte[] m_receiveBuffer = new byte[BufferSize];

    private void Receive(int offset)
    {
		Receive_impl(m_receiveBuffer, offset, BufferSize);
    }

    private void Receive_impl(byte[] data, int offset, int count)
    {
		try
		{
			if (null == m_connect)
				return;
			
			if (ENNetState.enConnected != NetState)
				return;
			
			// Reads after the leftover bytes, so only the free space remains: with 10 bytes kept,
			// it reads at index 10 for up to BufferSize - 10 bytes.
			m_connect.BeginReceive(data, offset, count - offset, SocketFlags.None, new AsyncCallback(OnReceived), m_connect);
        }
        catch (Exception ex)
        {
			ChangeState(ENNetState.enDisconnected);
			CloseConnect();

			Debug.LogError(ex);
        }
    }

    private void OnReceived(IAsyncResult rs)
    {
		try {
			Socket socket = rs.AsyncState as Socket;
			if (null == socket || socket != m_connect)
				return;
	
			int received = socket.EndReceive(rs);
			// Zero bytes means the peer closed the connection.
			if (received == 0)
			{
				ChangeState(ENNetState.enDisconnected);
				CloseConnect();
				return;
			}
			// Example: 5 leftover bytes plus 95 received gives count 100; if 80 are consumed, 20
			// bytes from index 80 move to index 0 and the next read starts at 20.
			int count = received + m_bufferOffset;
			int work_length = OnReceiveData(m_receiveBuffer, count);

			m_bufferOffset = count - work_length;
			Array.Copy(m_receiveBuffer, work_length, m_receiveBuffer, 0, m_bufferOffset);

			Receive(m_bufferOffset);
        }
        catch (Exception ex)
        {
			ChangeState(ENNetState.enDisconnected);
			CloseConnect();

			Debug.LogError(ex);
        }
    }

	/// <summary>
	/// Returns how many bytes at the start of buffer formed whole packets and were dispatched; a
	/// partial packet at the end is left for the next call.
	/// </summary>
	private int OnReceiveData(byte[] buffer, int length)
	{
		short packetLength = 0, msgType = 0;
		int dispatcherID = 0;
        int iPointer = 0; //처리된 버퍼길이
        byte[] header = new byte[Packet.HeaderSize];


		while (true)
		{
            if( (length - iPointer) < Packet.HeaderSize)   //처리할 수 있는 데이터가 정보길이보다 작을때 stop
                break;
            
            Array.Copy(buffer, iPointer, header, 0, Packet.HeaderSize);
        
            // The header is decrypted with a copy of the receive state, so an incomplete packet
            // can have its header decrypted again from the same state once more bytes arrive.
            RC4Encrypt currentRecvRC4 = new RC4Encrypt(CryptoTools.m_recvRC4);
            byte[] plainHeader = CryptoTools.DecryptMessage(currentRecvRC4, header);

            //Deserialzie for message type
            using (MemoryStream memory = new MemoryStream(plainHeader, 0, plainHeader.Length))
            using (BinaryReader br = new BinaryReader(memory))
            {
                try
                {
                    packetLength = br.ReadInt16();
                    msgType = br.ReadInt16();
                    dispatcherID = br.ReadInt32();
                }
                catch (Exception ex)
                {
					Debug.LogError(ex);
                }
            }

            //패킷 길이가 수신된 길이보다 클때 처리하지 않고 stop
            if (length - iPointer < packetLength)
                break;

            // The advanced state is stored only once the whole packet is present.
            CryptoTools.m_recvRC4 = new RC4Encrypt(currentRecvRC4);

            byte[] body = new byte[packetLength - Packet.HeaderSize];
            System.Array.Copy(buffer, iPointer + Packet.HeaderSize, body, 0, packetLength - Packet.HeaderSize);

            byte[] msgBytes = CryptoTools.DecryptMessage(body);

            MsgInfo packet = new MsgInfo(msgType, dispatcherID, msgBytes);
			if(OnReceiveDataCall != null) OnReceiveDataCall(packet);

            // Moves past this packet; the loop ends when fewer than a header's worth of bytes, or
            // less than a full packet, remain.
            iPointer = iPointer + packetLength;
		}			

        return iPointer;
	}



    /// <summary>
    /// Returns enClosed with no socket, or the current state when not connected; because state
    /// changes are deferred, a send that fails here still returns the state from before the
    /// failure.
    /// </summary>
    public ENNetState Send(byte[] msgBytes, Int16 msgType)
    {
        try
        {
            if (null == m_connect)
            {
                return ENNetState.enClosed;
            }

            if (ENNetState.enConnected != NetState)
            {
                return NetState;
            }

            Packet packet = new Packet(msgType);
            packet.Writer.Write(msgBytes);

            byte[] byData = packet.ToArray();

            // Only positive message types pass through CryptoTools.EncryptMessage with the header
            // size; zero and negative types go out as built.
            if (0 < msgType)
            {
                byte[] sendRC = CryptoTools.EncryptMessage(byData, Packet.HeaderSize);

                m_connect.BeginSend(sendRC, 0, sendRC.Length, SocketFlags.None, new AsyncCallback(OnSended), m_connect);
            }
            else
            {
				m_connect.BeginSend(byData, 0, byData.Length, SocketFlags.None, new AsyncCallback(OnSended), m_connect);
            }
        }
        catch (Exception ex)
        {
			ChangeState(ENNetState.enDisconnected);
			CloseConnect();

			Debug.LogError(ex);
        }

        return NetState;
    }


	private void OnSended(IAsyncResult rs)
	{
		try {
			Socket socket = rs.AsyncState as Socket;
			if (null == socket) {
				Debug.Log ("TCPConnect OnSended Socket is null");
				return;
			}
				
			socket.EndSend (rs);
		}
		catch(Exception ex)
		{
			ChangeState(ENNetState.enDisconnected);
			CloseConnect();

			Debug.LogError(ex);
		}
	}


    /// <summary>
    /// Closes any earlier socket and clears the receive offset so leftover bytes from an old
    /// connection are never parsed.
    /// </summary>
    private void CreateConnect()
    {
        CloseConnect();

        m_bufferOffset = 0;
        m_connect = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        m_connect.Blocking = false;
    }

    public void Close()
    {
        ChangeState(ENNetState.enClosed);
       
        CloseConnect();
    }

    /// <summary>
    /// The field is cleared before shutdown so pending callbacks of this socket fail their
    /// m_connect check; Shutdown and Close are guarded separately so a failing Shutdown still lets
    /// Close run.
    /// </summary>
    private void CloseConnect()
    {
        Socket connect = m_connect;
        m_connect = null;
        if (null != connect)
        {
            try { connect.Shutdown(SocketShutdown.Both); }
            catch (Exception ex) { Debug.LogError(ex); }

            try { connect.Close(); }
            catch (Exception ex) { Debug.LogError(ex); }
        }
    }

}
