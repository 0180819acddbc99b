/*
 * Runs the example host as a child process in a fresh copy of Assets and waits for each expected
 * line of its log. When a line appears, it writes the next scripted input, such as a key or a
 * click, to the process's standard input. The tests then check which dialogs appeared and that the
 * process exited. The remaining tests drive script windows, message boxes and timed text in
 * process instead, by calling UIManager's fixed update directly. The process tests share nothing
 * but the update server; every run gets its own copy and data folder, which are deleted
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The start as the README runs it (the example host in its own process, in a fresh copy of Assets
// with fresh persistent data), its dialogs and the quit dialog; and the window lifetime in process.
public class StartFlowTests
{
    /// <summary>
    /// The log line printed when the quit dialog opens; several tests wait on it more than once.
    /// </summary>
    const string QuitText = "UIMessageOkCancel: Do you want to quit the game?";

    // Runs the example host with the given SDKConfig.txt lines (key=value) replaced. Each step is
    // "text|input": once text shows in the log after the previous step's text, input is written to
    // standard input. Returns the log; the program must end within 20 s of the last step.
    static string RunExample(string[] settings, params string[] steps)
    {
        string dir = Path.Combine(Path.GetTempPath(), "start-flow-" + Guid.NewGuid().ToString("N"));
        TestHost.CopyTree(Path.Combine(TestHost.Root, "Assets"), Path.Combine(dir, "Assets"));
        string config = Path.Combine(dir, "Assets/Resources/SDKConfig.txt");
        // Each config line is replaced by the first setting whose key, including its '=', begins
        // that line. A setting whose key is not already in the file is not added. For example,
        // "status=overdue" replaces whichever line starts with "status=".
        File.WriteAllLines(config, File.ReadAllLines(config).Select(line =>
            settings.FirstOrDefault(s => line.StartsWith(s.Substring(0, s.IndexOf('=') + 1))) ?? line));

        // The test's own dotnet host runs Example.dll from the test output folder when
        // DOTNET_HOST_PATH is set; otherwise "dotnet" is looked up on the path.
        ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" 60")
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        // Persistent data goes into the copy, so each run starts with no saved state from earlier
        // runs.
        info.Environment["GAME_PERSISTENT_DATA_PATH"] = Path.Combine(dir, "data");
        StringBuilder log = new StringBuilder();
        using (Process process = Process.Start(info))
        {
            // Output and error lines arrive on other threads, so every append and every read of
            // log happens under the same lock.
            process.OutputDataReceived += (s, e) => { lock (log) { log.AppendLine(e.Data); } };
            process.ErrorDataReceived += (s, e) => { lock (log) { log.AppendLine(e.Data); } };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            try
            {
                int from = 0;
                foreach (string step in steps)
                {
                    string[] parts = step.Split('|');
                    DateTime end = DateTime.Now.AddSeconds(30);
                    int found;
                    // The search starts after the previous step's match, so text that appears
                    // twice, like QuitText, must appear again before a later step counts it.
                    while ((found = Text(log).IndexOf(parts[0], from, StringComparison.Ordinal)) < 0)
                    {
                        Assert.True(DateTime.Now < end, "No \"" + parts[0] + "\" in:\n" + Text(log));
                        // If the process has exited, the untimed WaitForExit lets the redirected
                        // output finish arriving. Setting the deadline to now then makes the next
                        // check either find the text or fail with the full log.
                        if (process.WaitForExit(50))
                        {
                            process.WaitForExit();
                            end = DateTime.Now;
                        }
                    }
                    from = found + parts[0].Length;
                    // The input goes out only after its text has been seen, for example "Escape"
                    // once "StateInit entered" is logged.
                    process.StandardInput.WriteLine(parts[1]);
                }
                Assert.True(process.WaitForExit(20000), "Still running:\n" + Text(log));
            }
            finally
            {
                // The process is killed if an assertion or timeout left it running, and it is
                // waited for before its copy is deleted.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                process.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
        return Text(log);
    }

    static string Text(StringBuilder log)
    {
        lock (log)
        {
            return log.ToString();
        }
    }

    [Fact]
    public void StartReachesStateInitAndTheQuitDialogEndsTheGame()
    {
        // The file server is started once per process and left running.
        TestHost.StartUpdateServer();
        // Escape opens the quit dialog and Cancel closes it. Clicking Ok with no dialog open only
        // logs that nothing was there to click. Escape then reopens the dialog, and Ok must end
        // the process within 20 s.
        string log = RunExample(new string[0],
            "StateInit entered|Escape",
            QuitText + "|click MessageOkCancel_Cancel",
            "OnCancelEnterQuit Click|click MessageOkCancel_Ok",
            "Nothing to click: click MessageOkCancel_Ok|Escape",
            QuitText + "|click MessageOkCancel_Ok");
        Assert.DoesNotContain("[Error]", log);
        Assert.DoesNotContain("[Exception]", log);
        // The SDK init that succeeds at once is not tried again.
        Assert.Single(Regex.Matches(log, "Init Success!"));
    }

    [Fact]
    public void OverdueVersionOkOpensTheDownloadUrlAndQuits()
    {
        // The download address is only checked as text in the "OpenURL" log line after Ok is
        // clicked.
        string log = RunExample(new[] { "status=overdue", "download_url=http://127.0.0.1:1/client" },
            "UIMessageOk: The version is out-dated. Please upload a new one.|click MessageOk_Ok");
        Assert.Contains("OpenURL http://127.0.0.1:1/client", log);
    }

    [Fact]
    public void UnknownVersionOkStartsAgainFromSdkInit()
    {
        // After Ok on the unknown version, the SDK init callback has to be logged again before the
        // quit dialog can end the run.
        RunExample(new[] { "status=unknown" },
            "UIMessageOk: Unknown Game Version|click MessageOk_Ok",
            "CalvotorEventCallBack Init Config|Escape",
            QuitText + "|click MessageOkCancel_Ok");
    }

    [Fact]
    public void FailedSdkInitOkQuits()
    {
        // Ok on the failed-init box must end the process without logging an OpenURL.
        string log = RunExample(new[] { "init=fail" },
            "UIMessageOk: Network interrupt. Please check your connection and try again!|click MessageOk_Ok");
        Assert.DoesNotContain("OpenURL", log);
    }

    [Fact]
    public void ScriptWindowRunsItsLuaHooksAndIsDestroyedAfterItsTenthHiddenTick()
    {
        TestHost.Start();
        UIWindow window = UIManager.Instance.ShowWindow("UITestWindow");
        // A window that has only a Lua script is created as a plain UIWindow.
        Assert.Equal(typeof(UIWindow), window.GetType());
        GameObject go = window.Window;
        UIManager.Instance.OnFixedUpdate();
        object[] hooks = TestHost.Lua.DoString("return UITestWindow.OnClick, UITestWindow.Compare");
        window.CreateVoidDelegate(hooks[0])(go);
        // The script's Compare gives -1, while a Lua function that returns nothing is read as 0.
        Assert.Equal(-1, window.CreateTableComparison(hooks[1])(go.transform, go.transform));
        Assert.Equal(0, window.CreateTableComparison(TestHost.Lua.DoString("return function() return nil end")[0])(go.transform, go.transform));

        UIManager.Instance.HideWindow("UITestWindow");
        // Ten fixed updates after hiding, the window is still registered; the eleventh removes it,
        // and the next frame destroys its object.
        for (int i = 0; i < 10; i++)
        {
            UIManager.Instance.OnFixedUpdate();
        }
        Assert.Same(window, UIManager.Instance.LookupWindow("UITestWindow"));
        UIManager.Instance.OnFixedUpdate();
        Assert.Null(UIManager.Instance.LookupWindow("UITestWindow"));
        TestHost.Steps(1);
        Assert.True(go == null);
        // ticks == 12 counts one update before hiding, ten while hidden, and the one that removes
        // the window.
        Assert.Equal(new object[] { true, true, true, true, true, true }, TestHost.Lua.DoString(
            "local w = UITestWindow return w.loaded, w.shown == 1, w.hidden == 1, w.ticks == 12, w.clicked, w.destroyed"));
    }

    [Fact]
    public void ScriptMessageBoxOkHidesTheBoxThenCallsTheScript()
    {
        TestHost.Lua.DoString("box = {} MessageBox.CreateMessageBoxOk(box, function(self, go) self.clicked = go ~= nil end, 'Saved')");
        GameObject ok = GameObject.Find("MessageOk_Ok");
        // The click is sent straight through the button's listener. The box must be hidden before
        // the script's callback runs, and the callback gets the script table as self and the
        // clicked object.
        ok.GetComponent<UIEventListener>().onClick(ok);
        Assert.False(UIManager.Instance.LookupWindow("UIMessageOk").IsVisiable());
        Assert.Equal(true, TestHost.Lua.DoString("return box.clicked")[0]);
    }

    [Fact]
    public void ScriptTextHidesItselfAfterItsSeconds()
    {
        TestHost.Lua.DoString("MessageBox.CreateUIText({}, 'Saved', 1)");
        UIWindow text = UIManager.Instance.LookupWindow("UIText");
        // Text set for 1 s must still be visible after 45 fixed updates and hidden by 55.
        for (int i = 0; i < 45; i++)
        {
            UIManager.Instance.OnFixedUpdate();
        }
        Assert.True(text.IsVisiable());
        for (int i = 0; i < 10; i++)
        {
            UIManager.Instance.OnFixedUpdate();
        }
        Assert.False(text.IsVisiable());
    }
}
