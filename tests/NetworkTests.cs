/*
 * Checks how RC4 keystreams are copied and how ClientNet connects, sends, receives, caches and
 * closes, driven by the same Lua calls the game's scripts use. ClientNet.Instance is shared by all
 * tests, so each test starts through Init, which closes any open connection and empties the cache,
 * and ends with Close in finally. The helpers read results from the Lua table's State function.
 * For message 0, slot 0 is 1 once connected, slot 3 counts received messages, and slot 6 is 1
 * after the server drops the connection. For message n, slots 4 and 5 hold its type and body.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LuaInterface;
using Xunit;

// ClientNet driven from Lua as the game's scripts drive it, against the game-server stand-in.
public class NetworkTests
{
    /// <summary>
    /// Both servers start once for the class on port 0, so the system picks free ports; the one
    /// started with true is used by the split-read test.
    /// </summary>
    static readonly GameServerStandIn Echo = GameServerStandIn.Start(0);
    static readonly GameServerStandIn SplitEcho = GameServerStandIn.Start(0, true);

    [Fact]
    public void RC4GivesTheKnownStreamAndACopyGoesOnFromTheSameState()
    {
        // Encrypting "Plai" advances rc4 by four bytes, and the copy made from it continues from
        // that point. So head and tail together match one pass over "Plaintext", and the final
        // assertion shows that making and using the copy left rc4 itself at those four bytes.
        RC4Encrypt rc4 = new RC4Encrypt(Encoding.ASCII.GetBytes("Key"));
        byte[] head = CryptoTools.DecryptMessage(rc4, Encoding.ASCII.GetBytes("Plai"));
        byte[] rest = Encoding.ASCII.GetBytes("ntext");
        byte[] tail = CryptoTools.DecryptMessage(new RC4Encrypt(rc4), rest);

        Assert.Equal(Convert.FromHexString("BBF316E8D940AF0AD3"), head.Concat(tail));
        Assert.Equal(tail, CryptoTools.DecryptMessage(rc4, rest));
    }

    [Fact]
    public void EchoesMessagesAndActsOnTheCache()
    {
        LuaTable net = Connect(Echo.Port);
        try
        {
            Run("ClientNet.Instance:Send('hello', 7) ClientNet.Instance:Send('world!', 8)");
            WaitFor(net, 2);
            AssertMessage(net, 1, 7, "hello");
            AssertMessage(net, 2, 8, "world!");

            // The cache holds hello(7), world!(8), again(7); RemoveCacheMsg drops the last 7 only.
            Run("ClientNet.Instance:Send('again', 7) ClientNet.Instance:RemoveCacheMsg(7) ClientNet.Instance:SendCacheMsg()");
            WaitFor(net, 5);
            AssertMessage(net, 3, 7, "again");
            AssertMessage(net, 4, 7, "hello");
            AssertMessage(net, 5, 8, "world!");

            // SendCacheMsg emptied the cache; ClearCacheMsg empties it too; 6093 is never cached.
            Run("ClientNet.Instance:Send('x', 9) ClientNet.Instance:ClearCacheMsg() ClientNet.Instance:SendCacheMsg() ClientNet.Instance:SendCacheMsg() ClientNet.Instance:Send('end', 6093)");
            WaitFor(net, 7);
            AssertMessage(net, 6, 9, "x");
            AssertMessage(net, 7, 6093, "end");
            // After the extra steps the count stays at 7, so neither SendCacheMsg call after
            // ClearCacheMsg sent anything more.
            TestHost.Steps(10);
            Assert.Equal(7, Number(net, 0, 3));
            Assert.Equal(4, Number(net, 0, 2));

            // Closing with a receive pending ends closed, not disconnected.
            Close();
            Assert.Equal(0, Number(net, 0, 6));
        }
        finally
        {
            Close();
        }
    }

    [Fact]
    public void DeliversMessagesSplitAcrossTwoReads()
    {
        LuaTable net = Connect(SplitEcho.Port);
        try
        {
            // The long body followed by a second message checks that the client joins the parts
            // SplitEcho delivers separately and still finds where the next message begins.
            string body = new string('s', 300);
            Run("ClientNet.Instance:Send('" + body + "', 5) ClientNet.Instance:Send('next', 6)");
            WaitFor(net, 2);
            AssertMessage(net, 1, 5, body);
            AssertMessage(net, 2, 6, "next");
        }
        finally
        {
            Close();
        }
    }

    [Fact]
    public void TellsLuaWhenTheServerGoesAway()
    {
        GameServerStandIn server = GameServerStandIn.Start(0);
        LuaTable net = Connect(server.Port);
        try
        {
            // Disposing the server while connected must reach Lua as slot 6 becoming 1, and must
            // leave CheckNetState false.
            server.Dispose();
            Assert.True(TestHost.RunUntil(() => Number(net, 0, 6) == 1, 5));
            Assert.False(ClientNet.Instance.CheckNetState());
        }
        finally
        {
            Close();
        }
    }

    [Fact]
    public void AReconnectReadsTheNewStreamFromItsStart()
    {
        // This server sends three bytes of a header after the key packet, then ends the connection.
        TcpListener partial = new TcpListener(IPAddress.Loopback, 0);
        partial.Start();
        Task.Run(() =>
        {
            using (Socket client = partial.AcceptSocket())
            {
                byte[] buffer = new byte[1024];
                client.Receive(buffer);
                client.Send(new byte[3]);
                client.Shutdown(SocketShutdown.Send);
                while (client.Receive(buffer) > 0)
                {
                }
            }
        });
        LuaTable net = Connect(((IPEndPoint)partial.LocalEndpoint).Port);
        // The server's early end shows up as a disconnect while the three header bytes it sent are
        // still incomplete.
        Assert.True(TestHost.RunUntil(() => Number(net, 0, 6) == 1, 5));
        partial.Stop();

        // The connection to Echo must start framing afresh. If those three bytes were kept, the
        // echoes would be misread, and 'second' would not arrive as message 2 with type 4.
        net = Connect(Echo.Port);
        try
        {
            Run("ClientNet.Instance:Send('first', 3)");
            WaitFor(net, 1);
            Run("ClientNet.Instance:Send('second', 4)");
            WaitFor(net, 2);
            AssertMessage(net, 2, 4, "second");
        }
        finally
        {
            Close();
        }
    }

    [Fact]
    public void ConnectingToAClosedPortEndsDisconnectedWithKeysReset()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // Binding port 0 and stopping at once gives a local port that nothing listens on.
        int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        LuaTable net = Init(closedPort);
        // Planting a known receive key and waiting for it to be replaced shows that the failed
        // connect reset the keys. After that, slots 0 and 1 of message 0 read 0.
        RC4Encrypt used = new RC4Encrypt(new byte[] { 1, 2, 3 });
        CryptoTools.m_recvRC4 = used;
        Run("ClientNet.Instance:Connect()");

        Assert.True(TestHost.RunUntil(() => CryptoTools.m_recvRC4 != used, 5));
        TestHost.Steps(5);
        Assert.False(ClientNet.Instance.CheckNetState());
        Assert.Equal(0, Number(net, 0, 0));
        Assert.Equal(0, Number(net, 0, 1));
    }

    // Loads the test's CSProtocol/ClientNet table (tests/data/Assets/Lua) into ClientNet.Instance, after closing what the
    // instance had open and emptying its cache (it outlives connections), and points it at port.
    static LuaTable Init(int port)
    {
        Close();
        Run("ClientNet.Instance:ClearCacheMsg() ClientNet.Instance:Init() ClientNet.Instance:SetServerInfo('127.0.0.1', " + port + ")");
        return ClientNet.Instance.LuaObj;
    }

    static LuaTable Connect(int port)
    {
        LuaTable net = Init(port);
        Run("ClientNet.Instance:Connect()");
        // Slot 0 of message 0 turning 1 is the sign that the connection finished.
        Assert.True(TestHost.RunUntil(() => Number(net, 0, 0) == 1, 5));
        Assert.True(ClientNet.Instance.CheckNetState());
        return net;
    }

    static void Close()
    {
        Run("ClientNet.Instance:Close()");
        // The steps let ClientNet finish closing before the next command or test runs.
        TestHost.Steps(10);
    }

    static void Run(string lua)
    {
        // Appending return true gives a successful chunk a non-null result. A Lua error makes
        // DoString give null, which fails this assertion.
        Assert.NotNull(TestHost.Lua.DoString(lua + " return true"));
    }

    static object[] State(LuaTable net, int message)
    {
        return net.rawgetFunction("State").Call(net, message);
    }

    static int Number(LuaTable net, int message, int value)
    {
        // Values come back from Lua as double, so Convert turns them into int for comparison.
        return Convert.ToInt32(State(net, message)[value]);
    }

    static void WaitFor(LuaTable net, int count)
    {
        // Waits for at least count messages rather than exactly count, and fails the test if they
        // do not arrive within RunUntil's limit of 5.
        Assert.True(TestHost.RunUntil(() => Number(net, 0, 3) >= count, 5));
    }

    static void AssertMessage(LuaTable net, int index, int type, string body)
    {
        Assert.Equal(type, Number(net, index, 4));
        Assert.Equal(body, State(net, index)[5]);
    }
}
