/*
 * Connects a TCP link to a Lua protocol script. Init loads the script, looks up its callbacks and
 * hooks packet reception, so TCPConnect can then hand each received MsgInfo to PushPacket. Packets
 * wait in a locked queue until OnFixedUpdate drains it and passes each one to the Lua
 * OnProcessMessage. Most outgoing messages are also kept in a resend cache that can be replayed,
 * trimmed or emptied. Connection events are forwarded to Lua, and any failure, disconnect or close
 * resets the RC4 state in CryptoTools.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClientNet
{
    static ClientNet m_singleton = null;

    public static ClientNet Instance
    {
        get { 
            if(m_singleton == null)
            {
                m_singleton = new ClientNet();
            }

            return m_singleton;
        }
    }

    public string LuaFile = "CSProtocol/ClientNet";

    // 外部调用
    public LuaInterface.LuaTable LuaObj {get;private set;}

    LuaInterface.LuaFunction processMessage; // 接收到消息
    LuaInterface.LuaFunction netException;
    LuaInterface.LuaFunction netConnectFailed; // 连接失败
    LuaInterface.LuaFunction netConnected; // 连接成功
    LuaInterface.LuaFunction netDisconnect; // 连接断开
    LuaInterface.LuaFunction netTimer; // 计时器

    string m_serverIP;
    int m_serverPort;

    private TCPConnect m_connect = new TCPConnect();
    /// <summary>
    /// Shared between PushPacket and OnFixedUpdate, and every access to it locks on the list
    /// itself.
    /// </summary>
    private List<MsgInfo> m_messageList = new List<MsgInfo>();

    private List<MsgInfo> m_msgCacheList = new List<MsgInfo>();

    public ClientNet()
    {
        // Lifecycle callbacks are wired here, but data reception is wired only at the end of Init,
        // so no packets are queued until Init succeeds.
        m_connect.OnNetConnected = OnNetConnected;
        m_connect.OnNetConnectFail = OnNetConnectFail;
        m_connect.OnNetDisconnect = OnNetDisconnect;
        m_connect.OnNetClosed = OnNetClosed;
    }

    public void Init()
    {
        object[] reList = LuaScriptMgr.Instance.DoFile(LuaFile);
        // A null result returns before any lookup, which leaves the Lua function fields null and
        // reception unhooked.
        if (reList == null)
        {
            Debug.LogError(LuaFile + " load lua failed!");
            return;
        }

        LuaObj = reList[0] as LuaInterface.LuaTable;
        processMessage = LuaObj.rawgetFunction("OnProcessMessage") as LuaInterface.LuaFunction;
        netException = LuaObj.rawgetFunction("OnNetException") as LuaInterface.LuaFunction;
        netConnectFailed = LuaObj.rawgetFunction("OnNetConnectFail") as LuaInterface.LuaFunction;
        netConnected = LuaObj.rawgetFunction("OnNetConnected") as LuaInterface.LuaFunction;
        netDisconnect = LuaObj.rawgetFunction("OnNetDisconnect") as LuaInterface.LuaFunction;
        netTimer = LuaObj.rawgetFunction("OnNetTimer") as LuaInterface.LuaFunction;
        m_connect.OnReceiveDataCall = this.PushPacket;
    }

    public void SetServerInfo(string serverIP, int serverPort)
    {
        m_serverIP = serverIP;
        m_serverPort = serverPort;
        Debug.Log("SetServerInfo ServerIP: "+m_serverIP+" ServerPort: "+m_serverPort);
    }

    // 逻辑帧调用
    public void OnFixedUpdate()
    {
        if(m_connect != null)
        {
            m_connect.ChangeState_FixedUpdate();
        }

        // 消息处理
        lock (m_messageList)
        {
            foreach (var msg in m_messageList)
            {
                // Dispatching while holding the lock blocks PushPacket until the batch is done. If
                // a Lua call throws, the Clear below is skipped and the whole batch is dispatched
                // again on the next step.
                processMessage.Call(LuaObj, msg.MsgType, msg.MsgBytes);
            }

            m_messageList.Clear();
        }
    }

    public void PushPacket(MsgInfo packet)
    {
        lock (m_messageList)
        {
            m_messageList.Add(packet);
        }
    }

    public bool CheckNetState()
    {
        if (m_connect.NetState == ENNetState.enConnected)
        {
            return true;
        }
        return false;
    }
        
    public void Send(LuaStringBuffer msgBytes, Int16 msgType)
    {
        m_connect.Send(msgBytes.buffer, msgType);
        // Types 6093 and 6092 are sent but not cached and do not call OnNetTimer. Every other type
        // is stored with dispatcher ID 0 for resending.
        if(msgType!=6093 &&
            msgType!=6092)
        {
            m_msgCacheList.Add(new MsgInfo(msgType, 0, msgBytes.buffer));
            if(netTimer != null)
                netTimer.Call(LuaObj);
        }
    }

    public void SendCacheMsg()
    {
        // Resends the cache in insertion order, then empties it.
        foreach(MsgInfo info in m_msgCacheList)
        {
            m_connect.Send(info.MsgBytes, info.MsgType);
        }

        m_msgCacheList.Clear();
    }

    public void RemoveCacheMsg(Int16 msgType)
    {
        // Scanning from the end removes only the newest entry of this type, e.g. [A, B, A] minus A
        // becomes [A, B].
        for(int i=m_msgCacheList.Count-1; i>=0; --i)
        {
            if(m_msgCacheList[i].MsgType == msgType)
            {
                m_msgCacheList.RemoveAt(i);
                break;
            }
        }
    }

    public void ClearCacheMsg()
    {
        for(int i=m_msgCacheList.Count-1; i>=0; --i)
        {
            m_msgCacheList.RemoveAt(i);
        }
    }

    public void OnNetConnected()
    {
        Debug.Log("Net Connect success");
        // The first message on a new link is the RC4 key, sent as type 0, before Lua hears of the
        // connection.
        m_connect.Send(CryptoTools.m_encryptRC4Key, 0);

        if (netConnected != null)
            netConnected.Call(LuaObj);
    }

    public void OnNetConnectFail()
    {
        CryptoTools.ResetRC4Encrypt();

        Debug.LogError("Net Connect fail");
        if (netConnectFailed != null)
            netConnectFailed.Call(LuaObj);
    }

    public void OnNetDisconnect()
    {
        CryptoTools.ResetRC4Encrypt();

        Debug.LogError("Net disconnect");
        if (netDisconnect != null)
            netDisconnect.Call(LuaObj);
    }

    public void OnNetClosed()
    {
        CryptoTools.ResetRC4Encrypt();
        Debug.Log("Net Connect closed");
    }

    public void Connect()
    {
        // Calls made while already connected are ignored. Otherwise it uses the address stored by
        // SetServerInfo, which must run first.
        if (m_connect != null &&
            m_connect.NetState == ENNetState.enConnected)
        {
            return;
        }

        m_connect.Connect(m_serverIP, m_serverPort);
    }

    public void Close()
    {

        if (m_connect != null)
        {
            m_connect.Close();
        }

        CryptoTools.ResetRC4Encrypt();
    }

}

/// <summary>
/// Holds one message's type, dispatcher ID and payload. The payload array is kept as passed, not
/// copied.
/// </summary>
public class MsgInfo
{
    public MsgInfo(short msgType, int dispatcherID, byte[] msgBytes)
    {
        MsgType = msgType;
        DispatcherID = dispatcherID;
        MsgBytes = msgBytes;
    }

    public Int16 MsgType {private set; get;}
    public byte[] MsgBytes {private set; get;}
    public int DispatcherID {private set; get;}
}
