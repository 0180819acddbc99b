/*
 * Exercises the music player, the countdown timer labels and the recycling grid list inside the
 * running game. Each test builds its own objects and advances frames through TestHost so fades,
 * countdown ticks and scroll updates can happen. It then checks the results on the AudioSource,
 * the labels or the widgets. Music state lives on MusicManager's single emitter and so carries
 * over between tests, which is why the tests end with the music stopped. The last test makes the
 * same calls from a Lua function, to show that these classes and their members can be reached from
 * scripts.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

public class SoundAndListTests
{
    /// <summary>
    /// The source is fetched from the emitter on every read, so every assertion looks at whatever
    /// emitter MusicManager holds at that moment.
    /// </summary>
    static AudioSource MusicSource
    {
        get { return MusicManager.GetMusicEmitter().GetComponent<AudioSource>(); }
    }

    [Fact]
    public void MusicLoopsOrStopsAsSetAndPauseAndVolumeReachTheClip()
    {
        // At 10 samples, one channel and 100 Hz the clip lasts 0.1 s, so it ends within a few
        // frames unless looping keeps it going.
        AudioClip clip = AudioClip.Create("Theme", 10, 1, 100, false);
        AudioSource source = MusicSource;
        MusicManager.SetLoop(true);
        MusicManager.Play(clip, 0.5f, 0f);
        TestHost.Steps(8);
        Assert.True(source.isPlaying);
        Assert.Same(clip, source.clip);
        Assert.Equal(0.5f, source.volume);

        MusicManager.Pause();
        // The time is read while paused, so the assertion below checks that pausing holds the play
        // position instead of letting it run on or reset.
        float position = source.time;
        TestHost.Steps(3);
        Assert.False(source.isPlaying);
        Assert.Equal(position, source.time);
        MusicManager.Unpause();
        Assert.True(source.isPlaying);

        // The volume fades from 0.5 to 1 over 0.1 s, so after two frames only a range is asserted,
        // and after four more the fade must have finished at exactly 1.
        MusicManager.SetVolume(1f, 0.1f);
        TestHost.Steps(2);
        Assert.InRange(source.volume, 0.6f, 0.9f);
        TestHost.Steps(4);
        Assert.Equal(1f, source.volume);

        // With looping off, the 0.1 s clip is expected to run out and stop on its own within six
        // frames.
        MusicManager.SetLoop(false);
        TestHost.Steps(6);
        Assert.False(source.isPlaying);

        MusicManager.SetLoop(true);
        MusicManager.Play(clip, 1f, 0f);
        // Stop takes a fade time: the music must still play two frames later and must have stopped
        // with volume 0 after six frames.
        MusicManager.Stop(0.1f);
        TestHost.Steps(2);
        Assert.True(source.isPlaying);
        TestHost.Steps(4);
        Assert.False(source.isPlaying);
        Assert.Equal(0f, source.volume);
    }

    [Fact]
    public void TimerLabelsCountDownAndEachCallbackRunsOnceAtItsTime()
    {
        GameObject go = new GameObject("Timer");
        UILabel first = new GameObject("First").AddComponent<UILabel>();
        UILabel second = new GameObject("Second").AddComponent<UILabel>();
        UITimer timer = go.AddComponent<UITimer>();
        int early = 0;
        int atEnd = 0;
        timer.List = new UILabel[] { first, second };
        // The countdown starts from RealTime.time, so remaining time is TotalTime minus the real
        // seconds elapsed since now.
        timer.StartTime = RealTime.time;
        // About 3600.2 s remain after one frame, and the labels show 01:00:01, so the display
        // rounds remaining time up; it reads 01:00:00 only once at most 3600 s are left.
        timer.TotalTime = 3600.3f;
        // Callback times count remaining seconds: 3600.1 comes about 0.2 s in, while 0 comes only
        // at the end of the hour.
        timer.AddCallback(3600.1f, () => early++);
        timer.AddCallback(0f, () => atEnd++);
        TestHost.Steps(1);
        Assert.Equal("01:00:01", first.text);
        Assert.Equal(0, early);

        // Every label in List gets the same text, so the test waits on the second label and then
        // checks the first one matches.
        Assert.True(TestHost.RunUntil(() => second.text == "01:00:00", 3));
        Assert.Equal("01:00:00", first.text);
        TestHost.Steps(3);
        // Three more frames after the early callback's time pass, and it has still run exactly
        // once; the one at 0 has not run.
        Assert.Equal(1, early);
        Assert.Equal(0, atEnd);
        Object.DestroyImmediate(go);
        Object.DestroyImmediate(first.gameObject);
        Object.DestroyImmediate(second.gameObject);
    }

    /// <summary>
    /// Builds Scroll, then Grid under it, then one widget per item with a child label, and only
    /// then adds the list component and its scroll view. It returns the Scroll root so a test can
    /// move it to scroll the list and destroy the whole tree in one call.
    /// </summary>
    static GameObject MakeList<T>(int widgets, out T list) where T : UIGridLoop
    {
        GameObject scroll = new GameObject("Scroll");
        GameObject grid = new GameObject("Grid");
        grid.transform.parent = scroll.transform;
        for (int i = 0; i < widgets; i++)
        {
            GameObject item = new GameObject("Item");
            item.transform.parent = grid.transform;
            item.AddComponent<UIWidget>();
            new GameObject("Label").AddComponent<UILabel>().transform.parent = item.transform;
        }
        list = grid.AddComponent<T>();
        list.m_scrollView = scroll.AddComponent<UIScrollView>();
        return scroll;
    }

    [Fact]
    public void GridLoopReusesItsWidgetsAsTheViewScrolls()
    {
        UIGridLoop grid;
        // Four widgets in two columns serve ten items, which is five rows of 100-unit cells.
        GameObject scroll = MakeList(4, out grid);
        grid.m_columnLimit = 2;
        List<string> shown = new List<string>();
        int inits = 0;
        grid.SetDelegate(go => inits++, go => shown.Add(go.name));
        grid.Init(new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" });
        List<UIWidget> items = grid.GetItemList();
        // Init calls the first delegate once for each widget and the second once for each item
        // shown, naming each widget after its item.
        Assert.Equal(4, inits);
        Assert.Equal(new[] { "a", "b", "c", "d" }, shown);
        // Widget 3 shows item 3, which sits in column 1, row 1, giving (100, -100).
        Assert.Equal(new Vector3(100f, -100f, 0f), items[3].transform.localPosition);

        shown.Clear();
        // Moving the view up by one row (100) pushes a and b out of view, so widgets 0 and 1 are
        // reused for e and f in row 2, at y = -200.
        scroll.transform.localPosition = new Vector3(0f, 100f, 0f);
        TestHost.Steps(1);
        Assert.Equal(new[] { "e", "f" }, shown);
        Assert.Equal("e", items[0].name);
        Assert.Equal(new Vector3(0f, -200f, 0f), items[0].transform.localPosition);

        // Item 4 is the one widget 0 now shows, so its new name and label text appear on that
        // widget at once.
        grid.CreateItemData("Ember", 4, "Level 5", null, null, null);
        Assert.Equal("Ember", items[0].name);
        Assert.Equal("Level 5", items[0].GetComponentInChildren<UILabel>().text);
        shown.Clear();
        // Item 3 is on screen (widget 3) and is shown again; item 9 is off screen, so it triggers
        // no callback.
        grid.UpdateListItem(3);
        grid.UpdateListItem(9);
        Assert.Equal(new[] { "d" }, shown);

        // With a count of 5, item 5 (f, on widget 1) is beyond the end and its widget is
        // deactivated; raising the count back to 10 brings it back.
        grid.UpdateMaxCount(5);
        Assert.False(items[1].gameObject.activeSelf);
        grid.UpdateMaxCount(10);
        Assert.True(items[1].gameObject.activeSelf);
        Assert.Equal("f", items[1].name);

        // Scrolled on, Ember's widget shows item 8, which has no texts of its own.
        scroll.transform.localPosition = new Vector3(0f, 300f, 0f);
        // An offset of 300 is three rows, so items g to j are in view, and widget 0 cycles round
        // to show i, which is item 8.
        TestHost.Steps(1);
        Assert.Equal("i", items[0].name);
        Assert.Equal("", items[0].GetComponentInChildren<UILabel>().text);
        Object.DestroyImmediate(scroll);
    }

    [Fact]
    public void SoundAndListClassesAreReachableFromLua()
    {
        // At 100 samples and 100 Hz this clip lasts 1 s, so it is still the current clip when the
        // assertions run.
        AudioClip clip = AudioClip.Create("Battle", 100, 1, 100, false);
        GameObject go = new GameObject("Timer");
        UITimer timer = go.AddComponent<UITimer>();
        LoopScrollView list;
        GameObject scroll = MakeList(3, out list);
        List<string> shown = new List<string>();
        UIEventListener.VoidDelegate onInit = item => { };
        UIEventListener.VoidDelegate onShow = item => shown.Add(item.name);
        // The script first plays a music name that has no asset; the later asserts expect the clip
        // played after it to be current, with looping off. ROLLOF_FMODE is set through an instance
        // even though C# reads it as a static.
        LuaFunction f = (LuaFunction)TestHost.Lua.DoString(@"
            return function(clip, timer, list, onInit, onShow)
                MusicManager.Play('NoSuchMusic', 1, 0)
                MusicManager.Play(clip, 0.5, 0)
                MusicManager.SetLoop(false)
                timer.StartTime = 0
                timer.TotalTime = 30
                local config = EasySoundConfig.New()
                config.ROLLOF_FMODE = 0
                list.m_columnLimit = 1
                list:SetDelegate(onInit, onShow)
                list:Init(true, 20)
                list:UpdateMaxCount(2)
                return timer.TotalTime, MusicManager.GetMusicPlayer(), list:GetItemList()
            end")[0];
        object[] r = f.Call(clip, timer, list, onInit, onShow);
        // Lua numbers come back as double, so the total time is compared as 30.0.
        Assert.Equal(30.0, r[0]);
        Assert.Same(MusicManager.GetMusicPlayer(), r[1]);
        Assert.Same(list.GetItemList(), r[2]);
        Assert.Same(clip, MusicSource.clip);
        Assert.False(MusicSource.loop);
        // The 0 written from Lua converts to AudioRolloffMode.Logarithmic, the enum's zero value.
        Assert.Equal(AudioRolloffMode.Logarithmic, EasySoundConfig.ROLLOF_FMODE);
        Assert.Equal(new[] { "0", "1", "2" }, shown);
        // LoopScrollView names each widget after its item index; with this setup widget 1 is
        // placed at x 100. UpdateMaxCount(2) then hides the third widget, the one for item 2.
        Assert.Equal(new Vector3(100f, 0f, 0f), list.GetItemList()[1].transform.localPosition);
        Assert.False(list.GetItemList()[2].gameObject.activeSelf);
        // The field is static and outlives this test, so it is set to a fixed value afterwards.
        EasySoundConfig.ROLLOF_FMODE = AudioRolloffMode.Linear;
        MusicManager.Stop(0f);
        Object.DestroyImmediate(go);
        Object.DestroyImmediate(scroll);
    }
}
