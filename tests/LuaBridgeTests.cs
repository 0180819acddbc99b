using System;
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

        Assert.Equal("héllo", r[0]);
        Assert.Equal("Knight", r[1]);
        Assert.Equal(2.0, r[2]);
        Assert.IsType<MemoryStream>(r[3]);
        Assert.Equal(4 + 6.0, r[4]);
    }

    [Fact]
    public void StructsTravelByValueAndScriptsSetFieldsOfTheirCopy()
    {
        object[] r = TestHost.Lua.DoString(@"
            local role = GameRole.New()
            role.Level = 7
            role.Name = 'Ann'
            return role, GameRole.New().Level, function(other) other.Level = other.Level + 1 return other end
        ");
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
        Action<GameObject> onPick = (Action<GameObject>)DelegateFactory.CreateDelegate(typeof(Action<GameObject>), pick);
        GameObject go = new GameObject("Picked");

        onPick(go);

        Assert.Same(go, TestHost.Lua.DoString("return picked")[0]);
        Assert.Null(DelegateFactory.CreateDelegate(typeof(Action<int>), pick));
    }

    [Fact]
    public void BadCallsRaiseCatchableLuaErrors()
    {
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
        Assert.Null(TestHost.Lua.DoString("GameRole.New(1, 2)"));
        Assert.Null(TestHost.Lua.DoFile("NoSuchScript"));
        Assert.Equal(2.0, TestHost.Lua.DoString("return 1 + 1")[0]);
    }
}
