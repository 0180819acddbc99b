/*
 * Checks that a Lua-backed state loads its scene, runs its enter, fixed, update and late hooks,
 * hides the loading window, and on leaving calls its exit hook and drops its Lua object.
 */
using UnityEngine;
using Xunit;

public class StateTests
{
    [Fact]
    public void StateLoadsItsSceneRunsItsLuaHooksAndReleasesThemOnExit()
    {
        TestHost.Start();
        // TranslateTo returns the state before it has entered, so the scene name can still be set
        // here.
        State state = MainGame.Instance.TranslateTo("StateTest");
        state.SceneName = "TestScene";
        Assert.True(TestHost.RunUntil(() => state.IsEntered, 30));
        // Pausing and unpausing in turn must leave the per-frame hooks running, which the two
        // following frames show.
        Engine.Pause(true);
        Engine.Pause(false);
        TestHost.Steps(2);
        Assert.Equal(new object[] { "StateTest", true, true, true, true }, TestHost.Lua.DoString(
            "return StateTest.loaded, StateTest.entered, StateTest.fixed > 0, StateTest.updated > 0, StateTest.late > 0"));
        UIWindow loading = UIManager.Instance.LookupWindow("UILoading");
        // The loading window passes whether it was never created or is only hidden.
        Assert.True(loading == null || !loading.IsVisiable());

        MainGame.Instance.TranslateTo("StateInit");
        Assert.True(TestHost.RunUntil(() => MainGame.Instance.CurrentState.StateName == "StateInit" && MainGame.Instance.CurrentState.IsEntered, 30));
        Assert.Equal(true, TestHost.Lua.DoString("return StateTest.exited")[0]);
        // After exiting, the state no longer holds its Lua object.
        Assert.Null(state.LuaObj);
    }
}
