/*
 * Runs Lua chunks through the shared TestHost.Lua state to check how game types appear to scripts:
 * wrapped constructors, methods and fields, value-type copies, Lua functions turned into
 * delegates, and the exact text of errors from bad calls. Later tests enter StateBridge through
 * MainGame, so the state script, window script and SDK callbacks run as they do in the game.
 * InStateBridge always returns to StateInit, so the next test starts from the same state. Globals
 * set by one chunk, such as picked or StateBridge.pay, stay in the shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

// The Lua bridge (stubs/LuaInterface over KeraLua) driven through the game's own wraps.
public class LuaBridgeTests
{
    [Fact]
    public void ScriptsBuildWrappedObjectsCallMethodsAndUseFields()
    {
        // The chunk saves CalcCenter.Center and writes it back before returning, so the static
        // value is unchanged after the field is assigned from a plain x, y, z table.
        object[] r = TestHost.Lua.DoString(@"
            local writer = BinaryHelper.New()
            writer:Write('héllo')
            local reader = BinaryHelper.New(writer:GetBytes())
            local center = CalcCenter.Center
            CalcCenter.Center = { x = 1, y = 2, z = 3 }
            local y = CalcCenter.Center.y
            CalcCenter.Center = center
            return reader:ReadString(), ResMgr.GetResPath('Knight_m2_red'), y, writer.InnerStream, #writer:GetBytes()
        ");

        // Lua numbers come back as double, hence 2.0. The byte count is the four-byte length
        // prefix plus six UTF-8 bytes for 'héllo', with é taking two.
        Assert.Equal("héllo", r[0]);
        Assert.Equal("Knight", r[1]);
        Assert.Equal(2.0, r[2]);
        Assert.IsType<MemoryStream>(r[3]);
        Assert.Equal(4 + 6.0, r[4]);
    }

    [Fact]
    public void StructsTravelByValueAndScriptsSetFieldsOfTheirCopy()
    {
        // GameRole crosses the bridge as a value, so role is a copy that the script changes. The
        // returned function increments the Level of whatever copy it is handed and returns that
        // copy.
        object[] r = TestHost.Lua.DoString(@"
            local role = GameRole.New()
            role.Level = 7
            role.Name = 'Ann'
            return role, GameRole.New().Level, function(other) other.Level = other.Level + 1 return other end
        ");
        // Passing original into Lua hands over a copy, so original keeps Level 3 while the copy
        // that comes back has 4.
        GameRole original = new GameRole { Level = 3 };
        GameRole promoted = (GameRole)((LuaFunction)r[2]).Call(original)[0];

        Assert.Equal(7u, ((GameRole)r[0]).Level);
        Assert.Equal("Ann", ((GameRole)r[0]).Name);
        Assert.Equal(0.0, r[1]);
        Assert.Equal(3u, original.Level);
        Assert.Equal(4u, promoted.Level);
    }

    [Fact]
    public void LuaFunctionsHandedToCSharpAreCalledLater()
    {
        LuaFunction pick = (LuaFunction)TestHost.Lua.DoString("return function(go) picked = go end")[0];
        // The factory wraps the Lua function in a typed delegate. Calling the delegate later from
        // C# runs the function, which sets the global picked.
        Action<GameObject> onPick = (Action<GameObject>)DelegateFactory.CreateDelegate(typeof(Action<GameObject>), pick);
        GameObject go = new GameObject("Picked");

        onPick(go);

        Assert.Same(go, TestHost.Lua.DoString("return picked")[0]);
        // For Action<int> the factory makes no delegate and gives null rather than throwing.
        Assert.Null(DelegateFactory.CreateDelegate(typeof(Action<int>), pick));
    }

    [Fact]
    public void BadCallsRaiseCatchableLuaErrors()
    {
        // Each pcall catches the error raised by the bridge, and its second result is the message
        // checked below.
        object[] r = TestHost.Lua.DoString(@"
            local _, count = pcall(function() local role = GameRole.New(1) end)
            local _, onNil = pcall(function() local reader return reader.InnerStream end)
            local _, noSelf = pcall(BinaryHelper.ReadInt, nil)
            local _, wrongType = pcall(ResMgr.GetResPath, {})
            local _, readOnly = pcall(function() BinaryHelper.New().InnerStream = 1 end)
            return count, onNil, noSelf, wrongType, readOnly
        ");

        Assert.Matches(@":2: no overload for method 'GameRole.New' takes '1' arguments$", (string)r[0]);
        Assert.Contains("attempt to index a nil value (local 'reader')", (string)r[1]);
        Assert.StartsWith("bad self to 'BinaryHelper.ReadInt' (BinaryHelper expected, got nil", (string)r[2]);
        Assert.StartsWith("bad argument #1 to 'ResMgr.GetResPath' (string expected, got table)", (string)r[3]);
        Assert.EndsWith("field 'InnerStream' of BinaryHelper is read-only", (string)r[4]);
        // An error that pcall does not catch makes DoString give null instead of throwing, and
        // DoFile does the same for a missing script. The state stays usable for the next chunk.
        Assert.Null(TestHost.Lua.DoString("GameRole.New(1, 2)"));
        Assert.Null(TestHost.Lua.DoFile("NoSuchScript"));
        Assert.Equal(2.0, TestHost.Lua.DoString("return 1 + 1")[0]);
    }

    // Runs test inside the tests' StateBridge (tests/data/Assets/Lua/State), entered as the game
    // enters a state, then goes back to StateInit.
    static void InStateBridge(Action<LuaTable> test)
    {
        TestHost.Start();
        State state = MainGame.Instance.TranslateTo("StateBridge");
        // The state is entered over several game steps, so the test waits for IsEntered before
        // handing the state's Lua table to test.
        Assert.True(TestHost.RunUntil(() => state.IsEntered, 30));
        try
        {
            test(state.LuaObj);
        }
        finally
        {
            // This runs even when test fails, so the window is removed and the game is back in
            // StateInit before any other test enters a state.
            UIManager.Instance.RemoveWindow("UIBridgeWindow");
            MainGame.Instance.TranslateTo("StateInit");
            Assert.True(TestHost.RunUntil(() => MainGame.Instance.CurrentState.StateName == "StateInit" && MainGame.Instance.CurrentState.IsEntered, 30));
        }
    }

    static object Lua(string expression)
    {
        // If the chunk fails, DoString gives null and indexing it throws, which fails the calling
        // test.
        return TestHost.Lua.DoString("return " + expression)[0];
    }

    [Fact]
    public void StateScriptOpensALuaWindowWhoseScriptWiresClicksAndTimersThroughTheWindow()
    {
        InStateBridge(bridge =>
        {
            UIWindow window = UIManager.Instance.LookupWindow("UIBridgeWindow");
            Assert.True(window.IsVisiable());
            Assert.Same(window, Lua("StateBridge.window"));
            // The click goes through Host as input would, and the two steps also let the window
            // script's timer fire.
            Host.Apply("click Bridge_Button");
            TestHost.Steps(2);
            Assert.Equal(1.0, Lua("UIBridgeWindow.clicks"));
            Assert.Equal(1.0, Lua("UIBridgeWindow.timed"));

            // HideWindow is called with the state table as its self, just as a method call made
            // from Lua would pass it.
            bridge.rawgetFunction("HideWindow").Call(bridge);
            Assert.False(window.IsVisiable());
            Assert.Equal(1.0, Lua("UIBridgeWindow.hidden"));
        });
    }

    [Fact]
    public void LuaWindowListsCallTheScriptForEachItemShown()
    {
        InStateBridge(bridge =>
        {
            // The window script records each item the list shows, so the joined text checks both
            // which items were shown and their order.
            Assert.Equal("Ash,Birch,0,1", Lua("table.concat(UIBridgeWindow.items, ',')"));
        });
    }

    [Fact]
    public void StateScriptReadsServerGroupsTheVersionAndSdkMapsAndConnectsToTheChosenGroup()
    {
        InStateBridge(bridge =>
        {
            CalvotorManager sdk = CalvotorManager.Instance;
            // Any user still logged in from earlier is logged out first. The random account name
            // keeps registration from meeting an existing account.
            if (0 != sdk.GetUserID())
            {
                sdk.LogoutWithoutCB();
            }
            string account = "bridge_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            sdk.CalvotorRegister(account, "secret");
            sdk.CalvotorLogin(account, "secret");
            // A nonzero group ID shows that login finished and a server group was chosen before
            // Connect is called.
            Assert.True(TestHost.RunUntil(() => 0 != sdk.GetChooseServerGroup().ID, 5));

            object[] r = bridge.rawgetFunction("Connect").Call(bridge);
            Assert.Equal("Test Server 127.0.0.1:47802,Second Server 127.0.0.1:47802", r[0]);
            Assert.Equal("1.0.0", r[1]);
            LuaTable net = ClientNet.Instance.LuaObj;
            // Closing and stepping in finally keeps the shared ClientNet instance from staying
            // connected into the later checks and tests.
            try
            {
                Assert.True(TestHost.RunUntil(() => ClientNet.Instance.CheckNetState(), 5));
                TestHost.Lua.DoString("ClientNet.Instance:Send('over the bridge', 11)");
                Assert.True(TestHost.RunUntil(() => 1.0 == (double)net.rawgetFunction("State").Call(net, 1)[3], 5));
                Assert.Equal("over the bridge", net.rawgetFunction("State").Call(net, 1)[5]);
            }
            finally
            {
                ClientNet.Instance.Close();
                TestHost.Steps(10);
            }

            // The purchase reports back through the state script, which stores the pay callback's
            // values in StateBridge.pay. The chunk below reduces them to four comparable values,
            // the last being nil.
            sdk.BuyItem("gem_330");
            Assert.True(TestHost.RunUntil(() => Lua("StateBridge.pay") != null, 5));
            Assert.Equal(new object[] { true, "gem_330", true, null },
                TestHost.Lua.DoString("local p = StateBridge.pay return p[1] ~= 0, p[2], p[3]:find('group_id=1') ~= nil, p[4]"));
        });
    }

    [Fact]
    public void WindowWithoutItsLuaFileIsLoggedAndTheGameGoesOn()
    {
        TestHost.Start();
        StringWriter errors = new StringWriter();
        TextWriter stderr = Console.Error;
        // Console.Error is swapped for a StringWriter to capture the failure log. It is restored
        // in finally, so later tests write to the real stream again.
        Console.SetError(errors);
        try
        {
            Assert.Null(TestHost.Lua.DoString("local shown = luanet.import_type('UIManager').Instance:ShowWindow('UINoScript')"));
            TestHost.Steps(2);
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.Contains("UINoScript load lua failed!", errors.ToString());
        // The window is still shown without its script, and it is then removed so that later tests
        // do not find it.
        Assert.True(UIManager.Instance.LookupWindow("UINoScript").IsVisiable());
        UIManager.Instance.RemoveWindow("UINoScript");
    }

    [Fact]
    public void ObjectsWithoutAWrapReachTheirMembersElementsAndEntriesByReflection()
    {
        GameObject go = new GameObject("Reflected");
        List<string> names = new List<string> { "a", "b" };
        Dictionary<string, string> map = new Dictionary<string, string> { { "enable", "1" }, { "Count", "entry" } };
        // The chunk returns a function that is called with the C# objects, so go, names and map
        // reach Lua as instances of types that have no wrap.
        object[] r = ((LuaFunction)TestHost.Lua.DoString(@"
            return function(go, names, map)
                go.name = 'Renamed'
                go.transform.localPosition = { x = 1, y = 2, z = 3 }
                go:SetActive(false)
                local _, readOnly = pcall(function() go.activeSelf = true end)
                local _, noOverload = pcall(function() go:SetActive(1) end)
                local _, noSelf = pcall(go.SetActive, nil, true)
                return go.name, go.transform.localPosition.y, go.activeSelf, go:GetComponent('UIWidget'),
                    names[0], names[1], names[2], names.Count, map.enable, map['no such key'], map.Count,
                    readOnly, noOverload, noSelf, luanet.import_type('NoSuchType'), luanet.import_type('ClientNet').Instance == ClientNet.Instance,
                    go:GetComponent(luanet.import_type('UnityEngine.Transform')) == go.transform
            end")[0]).Call(go, names, map);
        // The GameObject is destroyed once the script has run, so it does not stay in the scene
        // for other tests.
        UnityEngine.Object.DestroyImmediate(go);

        // List indexing from Lua is zero-based, and an index past the end gives nil. map.enable
        // reads the entry, but map.Count gives the property value 2, not the entry named Count.
        Assert.Equal(new object[] { "Renamed", 2.0, false, null, "a", "b", null, 2.0, "1", null, 2.0 }, r[..11]);
        // activeSelf has no setter, so the assignment is refused; SetActive(1) finds no overload
        // taking a number; and calling SetActive with a nil self is refused as a bad self.
        Assert.EndsWith("no writable field 'activeSelf' in GameObject", (string)r[11]);
        Assert.EndsWith("no overload for method 'GameObject.SetActive' takes these 1 arguments", (string)r[12]);
        Assert.StartsWith("bad self to 'SetActive' (object expected, got nil", (string)r[13]);
        // An unknown type name imports as nil. import_type gives the same objects C# holds: the
        // ClientNet instance and the GameObject's transform.
        Assert.Equal(new object[] { null, true, true }, r[14..]);
    }
}
