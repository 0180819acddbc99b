/*
 * Boots the game at most once per test process and gives the tests frame-stepping helpers. Start
 * runs Boot on first use and remembers any failure, so later tests fail at once with that error as
 * the cause. The Lua property calls Start, so a test that only runs Lua still gets a booted game.
 * RunUntil and Steps advance the game by calling Engine.Step on the test's own thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

// Boots the game once per process the way the example host does: the working folder a fresh copy
// of Assets with the tests' own assets (tests/data/Assets) added, persistent data in it, the update
// and game-server stand-ins running, the scene objects and Main created, and frames run until
// StateInit is loaded.
public static class TestHost
{
    /// <summary>
    /// Found by walking up from the test output folder to the folder holding Game.csproj.
    /// </summary>
    public static readonly string Root = FindRoot();
    public const int UpdatePort = 47801;
    public const int GamePort = 47802;
    static bool m_started;
    /// <summary>
    /// Kept so every test after a failed boot rethrows it instead of booting again.
    /// </summary>
    static Exception m_failure;
    static Process m_updateServer;

    public static LuaScriptMgr Lua { get { Start(); return LuaScriptMgr.Instance; } }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    public static void StartUpdateServer()
    {
        if (m_updateServer == null)
        {
            // Only one update server runs per process, however many tests ask for it.
            m_updateServer = StartFileServer(Path.Combine(Root, "ResUpdate/Win32"), UpdatePort);
        }
    }

    // Python's static file server over dir on 127.0.0.1, stopped when the test process ends.
    public static Process StartFileServer(string dir, int port)
    {
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + dir)
        {
            RedirectStandardError = true,
            RedirectStandardOutput = true,
        });
        server.BeginErrorReadLine();
        server.BeginOutputReadLine();
        // The server is killed when the test process exits; nothing stops it earlier.
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        // Polls for a connection every 100 ms, for up to about 10 s, and returns the process even
        // if the port never answered.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
                {
                    break;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        return server;
    }

    public static void Start()
    {
        if (m_started)
        {
            if (m_failure != null)
            {
                throw new Exception("The game did not start", m_failure);
            }
            return;
        }
        // Set before booting, so a boot that throws is never retried.
        m_started = true;
        try
        {
            Boot();
        }
        catch (Exception e)
        {
            m_failure = e;
            throw;
        }
    }

    static void Boot()
    {
        string work = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        CopyTree(Path.Combine(Root, "Assets"), Path.Combine(work, "Assets"));
        // The tests' own assets are copied over the game's, replacing any file with the same path.
        CopyTree(Path.Combine(Root, "tests/data/Assets"), Path.Combine(work, "Assets"));
        Directory.CreateDirectory(Path.Combine(work, "data"));
        // The copy becomes the working folder for the rest of the test process.
        Directory.SetCurrentDirectory(work);
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(work, "data"));
        StartUpdateServer();
        GameServerStandIn.Start(GamePort);
        Host.CreateScene();
        if (!RunUntil(() => MainGame.Instance.CurrentState != null && MainGame.Instance.CurrentState.StateName == "StateInit" && MainGame.Instance.CurrentState.IsEntered, 60))
        {
            throw new Exception("The game did not reach StateInit");
        }
    }

    public static void CopyTree(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    /// <summary>
    /// The condition is checked before each frame, so one already true runs no frame at all. The
    /// limit is wall-clock time, not a frame count.
    /// </summary>
    public static bool RunUntil(Func<bool> cond, float seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!cond())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Engine.Step();
        }
        return true;
    }

    public static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }
}
