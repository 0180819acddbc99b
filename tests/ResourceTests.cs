/*
 * Integration tests for ResMgr's resource update and loading, run against the game booted by
 * TestHost.Start. Coroutines are started on MainGame.Instance while the test thread waits for them
 * through TestHost.RunUntil. Tests that point the SDK config at another update server, or that set
 * ResMgr.m_isTimeOut, restore both in finally so later tests start from the normal state.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ResourceTests
{
    static void RunCoroutine(IEnumerator routine)
    {
        bool done = false;
        // Wrap yields on the routine's own coroutine, so done is set only once the routine has run
        // to its end. RunUntil fails the test if that takes longer than its limit of 60.
        MainGame.Instance.StartCoroutine(Wrap(routine, () => done = true));
        Assert.True(TestHost.RunUntil(() => done, 60));
    }

    static IEnumerator Wrap(IEnumerator routine, System.Action onDone)
    {
        yield return MainGame.Instance.StartCoroutine(routine);
        onDone();
    }

    [Fact]
    public void UpdateDownloadsChangedBundlesAndLoadsFromThem()
    {
        TestHost.Start();
        string data = Application.persistentDataPath;
        // TestHost.Start is expected to have run the update already: both bundles are downloaded,
        // both are listed in the saved res.ver, and no timeout is flagged.
        Assert.True(File.Exists(Path.Combine(data, "lua.res")));
        Assert.True(File.Exists(Path.Combine(data, "table.res")));
        ResMap saved = new ResMap();
        saved.Load(Path.Combine(data, "res.ver"));
        Assert.True(saved.Check("lua.res") && saved.Check("table.res"));
        Assert.False(ResMgr.m_isTimeOut);

        Assert.Contains("updated Lua.res", ResMgr.LoadLua("State/StateInit"));
        Assert.Equal("id,name\n1,update\n", Encoding.UTF8.GetString(ResMgr.LoadTable("version")));
    }

    [Fact]
    public void UnservedOrCorruptFileFailsTheUpdateAndIsNotWritten()
    {
        TestHost.Start();
        string dir = Path.Combine(Path.GetTempPath(), "res-missing-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        ResMap listed = new ResMap();
        // The version list names one file that the new file server does not hold.
        listed.Add("missing.res", 7, 10);
        listed.Save(Path.Combine(dir, "res.ver"));
        TestHost.StartFileServer(dir, 47803);

        string config = File.ReadAllText(Path.Combine(TestHost.Root, "Assets/Resources/SDKConfig.txt"));
        // Points the update URL at the new server; finally puts the original config text back.
        CalvotorDLL.set_config_data(config.Replace("update_url=http://127.0.0.1:47801/", "update_url=http://127.0.0.1:47803/"));
        try
        {
            Assert.Equal("http://127.0.0.1:47803/", CalvotorManager.Instance.GetResUpdateURL());
            RunCoroutine(ResMgr.UpdateRes());
            // An unserved file sets the timeout flag, and nothing is written to persistent data.
            Assert.True(ResMgr.m_isTimeOut);
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.res")));

            // Served now, but its bytes do not have the listed crc.
            File.WriteAllText(Path.Combine(dir, "missing.res"), "0123456789");
            RunCoroutine(ResMgr.UpdateRes());
            Assert.True(ResMgr.m_isTimeOut);
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.res")));
        }
        finally
        {
            CalvotorDLL.set_config_data(config);
            ResMgr.m_isTimeOut = false;
        }
    }

    [Fact]
    public void DownloadStopsRetryingOnceAnAttemptSucceeds()
    {
        TestHost.Start();
        // Answers the first request with 404, the second with the file, the third with 404.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when the
        // URL is built.
        server.Start();
        Task.Run(() =>
        {
            foreach (string status in new[] { "404 Not Found", "200 OK", "404 Not Found" })
            {
                using (TcpClient client = server.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    // Reads each request up to the blank line that ends its headers before
                    // replying. Content-Length 4 matches the body "data".
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 4\r\nConnection: close\r\n\r\ndata");
                    client.GetStream().Write(reply, 0, reply.Length);
                }
            }
        });
        try
        {
            // The asserts expect DownloadRes to retry after the 404, stop after the 200 and keep
            // its body, so the third reply is never used.
            RunCoroutine(ResMgr.DownloadRes("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/file.res", 2));
            Assert.False(ResMgr.m_isTimeOut);
            Assert.Equal("data", Encoding.ASCII.GetString(ResMgr.m_www.bytes));
        }
        finally
        {
            server.Stop();
            ResMgr.m_isTimeOut = false;
        }
    }

    static void WriteVersionBundle(string version)
    {
        // ZipArchiveMode.Create refuses an existing file, which is why the test deletes the bundle
        // before writing it a second time.
        using (ZipArchive zip = ZipFile.Open(Path.Combine(Application.persistentDataPath, "versionconfig.res"), ZipArchiveMode.Create))
        using (StreamWriter writer = new StreamWriter(zip.CreateEntry("VersionConfig.asset").Open()))
        {
            writer.Write("{\"type\":\"VersionConfig\",\"fields\":{\"Version\":\"" + version + "\"}}");
        }
    }

    [Fact]
    public void VersionConfigIsTheHigherOfBuiltInAndDownloaded()
    {
        TestHost.Start();
        string bundle = Path.Combine(Application.persistentDataPath, "versionconfig.res");
        try
        {
            // The built-in version is 1.0.0. A downloaded 1.0.2 wins over it, while a downloaded
            // 0.9.9 loses to it.
            Assert.Equal("1.0.0", ResMgr.GetVersionConfig().Version);
            WriteVersionBundle("1.0.2");
            Assert.Equal("1.0.2", ResMgr.GetVersionConfig().Version);
            File.Delete(bundle);
            WriteVersionBundle("0.9.9");
            Assert.Equal("1.0.0", ResMgr.GetVersionConfig().Version);
        }
        finally
        {
            File.Delete(bundle);
        }
    }

    [Fact]
    public void LoadingFallsBackToResourcesAndHelpersActOnObjects()
    {
        TestHost.Start();
        // LoadUI is expected to find this UI through Resources, and LoadTable returns null for a
        // table no source holds.
        Assert.NotNull(ResMgr.LoadUI("UIMessageOk"));
        Assert.Null(ResMgr.LoadTable("no_such_table"));
        // The asserts expect this prefab path to map to Prefabs/hero.
        Assert.Equal("Prefabs/hero", ResMgr.GetResPath("Prefabs/m_hero_red01"));

        GameObject go = new GameObject("Boxed");
        BoxCollider box = go.AddComponent<BoxCollider>();
        ResMgr.EnabledBoxCollider(go, false);
        Assert.False(box.enabled);

        UIToggledObjects toggle = go.AddComponent<UIToggledObjects>();
        // AddToggleObjects is expected to put the object into the toggle's activate list.
        ResMgr.AddToggleObjects(toggle, go);
        Assert.Contains(go, toggle.activate);
        Object.Destroy(go);
    }
}
