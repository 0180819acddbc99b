/*
 * Tests that build scene objects, let TestHost.Steps run whole frames, then check transforms,
 * enabled flags and calls into Lua. The constructor turns pacing off and resets the main camera.
 * Dispose destroys every object made through Make, then runs one more frame so those destroys take
 * effect before pacing is restored. The Lua tests get Lua functions back from DoString and call
 * them to install handlers, read recorded calls or set an animator's Action; every Lua number
 * comes back as a double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using UnityEngine;
using Xunit;

// The scene components (billboards, battle units, guild actors, the seat carousel and the scene
// helpers) run by the frame loop of the booted game, with Lua handlers from TestHost's VM. The
// main camera sits at the origin looking along +z; frames are not paced.
public class SceneTests : IDisposable
{
    /// <summary>
    /// Objects for Dispose to destroy; Make adds to this list, and so does the guild test.
    /// </summary>
    readonly List<GameObject> m_made = new List<GameObject>();
    /// <summary>
    /// The value Engine.Paced had before this test, put back in Dispose.
    /// </summary>
    readonly bool m_paced;

    public SceneTests()
    {
        Assert.NotNull(TestHost.Lua);
        m_paced = Engine.Paced;
        Engine.Paced = false;
        Camera.main.transform.position = Vector3.zero;
        Camera.main.transform.rotation = Quaternion.identity;
    }

    public void Dispose()
    {
        foreach (GameObject go in m_made)
        {
            UnityEngine.Object.Destroy(go);
        }
        // Destroy is deferred until the end of a frame, so one frame runs before the next test
        // starts.
        TestHost.Steps(1);
        Engine.Paced = m_paced;
    }

    GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        m_made.Add(go);
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares vectors with a distance tolerance of 0.001 and prints both values on failure.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void BillboardsStayOnScreenOverTheirMovingUnitsAndGoOnceDisabled()
    {
        Camera ui = GameObject.Find("UICamera").GetComponent<Camera>();
        Assert.Same(ui, UICamera.currentCamera);
        BillboardManager.Clear();
        GameObject[] units = { Make("Unit"), Make("Other") };
        units[0].transform.position = new Vector3(1f, 2f, 10f);
        units[1].transform.position = new Vector3(-3f, -1f, 6f);
        // Unit is checked at z 10, 9 and 8, and Other at z 6, 7 and 8. Both are always in front of
        // the camera, so both labels must stay on screen.
        Billboard board = BillboardManager.Create(units[0], "Billboard", false);
        Billboard other = BillboardManager.Create(units[1], "Billboard", false);
        // The prefab name does not load, so this billboard's Board stays null and it drops out of
        // m_list after a frame.
        Billboard missing = BillboardManager.Create(units[0], "NoSuchBillboard");
        Billboard[] boards = { board, other };

        Assert.Same(GameObject.Find("UI Root").transform, board.Board.transform.parent);
        // The billboard whose prefab is missing is still listed until the next frame.
        BillboardManager.HideAll();
        Assert.False(board.Board.activeSelf || other.Board.activeSelf);
        BillboardManager.ShowAll();
        Assert.True(board.Board.activeSelf && other.Board.activeSelf);
        for (int frame = 0; frame < 3; frame++)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector3 unit = Camera.main.WorldToScreenPoint(units[i].transform.position);
                Vector3 shown = ui.WorldToScreenPoint(boards[i].Board.transform.position);
                // Only x and y of the main camera's projection are compared: the label, seen
                // through the UI camera, must sit on the unit's screen point within 0.01 pixel.
                Assert.True(Vector3.Distance(new Vector3(unit.x, unit.y, 0f), shown) < 0.01f, "unit at " + unit + ", label at " + shown);
                Assert.True(shown.x > 0f && shown.x < Screen.width && shown.y > 0f && shown.y < Screen.height, "label at " + shown);
            }
            units[0].transform.position += new Vector3(-1f, 0.5f, -1f);
            units[1].transform.position += new Vector3(1.5f, 0.5f, 1f);
            // After the units move, each frame must move the labels to follow them.
            TestHost.Steps(1);
        }
        Assert.Null(missing.Board);
        Assert.Equal(new[] { board, other }, BillboardManager.m_list);

        GameObject label = board.Board;
        // Disable destroys the label by the next frame and removes the billboard from m_list.
        // Clear does the same for every billboard left.
        board.Disable();
        TestHost.Steps(1);
        Assert.True(label == null);
        Assert.Equal(new[] { other }, BillboardManager.m_list);

        label = other.Board;
        BillboardManager.Clear();
        TestHost.Steps(1);
        Assert.True(label == null);
        Assert.Empty(BillboardManager.m_list);
    }

    [Fact]
    public void BattleUnitArrivesShortOfItsRangeStopsAndPassesAnimationEventsToLua()
    {
        GameObject unit = Make("Unit", typeof(Animator), typeof(NavMeshAgent), typeof(NavMeshObstacle));
        Material skin = new Material("skin");
        foreach (string part in new[] { "Body", "Cape" })
        {
            GameObject child = new GameObject(part);
            child.transform.parent = unit.transform;
            child.AddComponent<SkinnedMeshRenderer>().sharedMaterial = skin;
        }
        BattleEventCallback events = unit.AddComponent<BattleEventCallback>();
        Animator animator = unit.GetComponent<Animator>();
        // Transition rules for this animator: Action 0 leads to idle and Action 3 to run.
        animator.transitions = new[] { "Action=0:idle", "Action=3:run" };
        NavMeshAgent agent = unit.GetComponent<NavMeshAgent>();
        NavMeshObstacle obstacle = unit.GetComponent<NavMeshObstacle>();
        agent.enabled = false;
        TestHost.Steps(1);
        // Returns four functions. The first installs every handler and starts MoveTo, the second
        // unpacks the i-th recorded call, the third counts the calls, and the fourth sets Action
        // to 3. Each recorded call holds the handler name, whether self is the Lua object, then
        // the arguments.
        object[] lua = TestHost.Lua.DoString(@"
            local unit, calls = {}, {}
            local function record(name)
                return function(self, ...) calls[#calls + 1] = { name, self == unit, ... } end
            end
            return function(events)
                events:SetLuaObj(unit)
                events:SetOnArrival(function(self, go) record('arrival')(self, go) events:StopMove() end)
                events:SetOnEffect(record('effect'))
                events:SetOnLaunch(record('launch'))
                events:SetOnAttack(record('attack'))
                events:SetOnSkillBegin(record('skill'))
                events:SetOnAttackFinished(record('finished'))
                events:MoveTo({ x = 10, y = 0, z = 0 }, 2)
            end, function(i) return table.unpack(calls[i] or {}) end, function() return #calls end,
            function(go) go:GetComponent('Animator'):SetInteger('Action', 3) end");
        Func<int, object[]> call = i => ((LuaFunction)lua[1]).Call(i);
        Func<double> count = () => (double)((LuaFunction)lua[2]).Call()[0];

        // MaterialList must match each child renderer's own material, in the order
        // GetComponentsInChildren returns them.
        Assert.Equal(unit.GetComponentsInChildren<SkinnedMeshRenderer>().Select(r => r.material), events.MaterialList);
        ((LuaFunction)lua[0]).Call(events);
        // MoveTo enables the agent and disables the obstacle, but the unit stays at the origin
        // until Lua sets Action to 3.
        Assert.True(agent.enabled && !obstacle.enabled);
        TestHost.Steps(5);
        Near(Vector3.zero, unit.transform.position);

        // Running (Lua sets Action 3), it covers 10 less 70% of the range 2, then Lua stops it.
        ((LuaFunction)lua[3]).Call(unit);
        Assert.True(TestHost.RunUntil(() => count() == 1, 10));
        Assert.Equal(new object[] { "arrival", true, unit }, call(1));
        // The stop point is 10 − 0.7 × 2 = 8.6. The upper bound allows one frame of travel at
        // agent.speed beyond it.
        Assert.InRange(unit.transform.position.x, 8.6f, 8.6f + agent.speed * Time.deltaTime);
        Assert.True(!events.IsMoving && !agent.enabled && obstacle.enabled);
        Vector3 stopped = unit.transform.position;
        // The obstacle stays enabled through 60 more frames while the unit stays put, and it is
        // off 45 frames later.
        TestHost.Steps(60);
        Assert.Equal(stopped, unit.transform.position);
        Assert.True(obstacle.enabled);
        TestHost.Steps(45);
        Assert.False(obstacle.enabled);

        // OnShake has no handler, so it calls nothing.
        animator.FireEvent("OnEffect", 7);
        animator.FireEvent("OnLaunch", 3);
        animator.FireEvent("OnAttack", 12);
        animator.FireEvent("OnSkillBegin", 0.5f);
        animator.FireEvent("OnAttackFinished");
        animator.FireEvent("OnShake", 1);
        Assert.Equal(6.0, count());
        // OnEffect and OnLaunch pass the unit and the value, OnAttack and OnSkillBegin pass only
        // the value, and OnAttackFinished passes nothing. The count of 6 is the arrival plus five
        // events, and the float 0.5 arrives as a double.
        Assert.Equal(new object[] { "effect", true, unit, 7.0 }, call(2));
        Assert.Equal(new object[] { "launch", true, unit, 3.0 }, call(3));
        Assert.Equal(new object[] { "attack", true, 12.0 }, call(4));
        Assert.Equal(new object[] { "skill", true, 0.5 }, call(5));
        Assert.Equal(new object[] { "finished", true }, call(6));
    }

    [Fact]
    public void BattleUnitWithoutAnObstacleStillMoves()
    {
        GameObject unit = Make("Unit", typeof(Animator), typeof(NavMeshAgent));
        BattleEventCallback events = unit.AddComponent<BattleEventCallback>();
        NavMeshAgent agent = unit.GetComponent<NavMeshAgent>();
        agent.enabled = false;
        TestHost.Steps(1);

        // MoveTo must enable the agent even with no NavMeshObstacle present, and StopMove must
        // disable it.
        events.MoveTo(new Vector3(10f, 0f, 0f), 2f);
        Assert.True(agent.enabled);
        events.StopMove();
        Assert.False(agent.enabled);
        // The Transform overload enables the agent too, and it is still on ten frames later.
        events.MoveTo(Make("Target").transform, 2f);
        TestHost.Steps(10);
        Assert.True(agent.enabled);
    }

    [Fact]
    public void GuildActorFromItsPrefabIdlesRelaxesAndRunsToStopNearItsSpots()
    {
        // The prefab is not made through Make, so it is added to m_made by hand for Dispose.
        GameObject actor = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Guild/GuildActor"));
        m_made.Add(actor);
        GuildActor guild = actor.GetComponent<GuildActor>();
        Animator animator = actor.GetComponent<Animator>();
        HashSet<string> states = new HashSet<string>();
        int arrivals = 0;
        bool ran = false;

        // Only the actor's own code sets Action; its animator's transitions choose the state.
        for (int frame = 0; frame < 50000 && !(states.Count == 3 && arrivals >= 2); frame++)
        {
            TestHost.Steps(1);
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            states.UnionWith(new[] { "idle", "relax", "run" }.Where(state.IsName));
            // An arrival is the first idle frame after a run frame, since ran holds whether the
            // previous frame was running. The actor must then be within 1.5 of the nearest of the
            // first five scene positions.
            if (ran && state.IsName("idle"))
            {
                float distance = guild.scenePosArray.Take(5).Min(p => Vector3.Distance(p, actor.transform.position));
                Assert.True(distance <= 1.5f, "stopped " + distance + " from the nearest spot");
                arrivals++;
            }
            ran = state.IsName("run");
        }

        Assert.Equal(3, states.Count);
        Assert.True(arrivals >= 2, arrivals + " arrivals");
    }

    [Fact]
    public void SeatCarouselSpinsToTheClickedSeatAndTellsLua()
    {
        GameObject rot = Make("MainSceneRot", typeof(TweenRotation), typeof(UIPlayTween));
        rot.transform.position = new Vector3(0f, -3f, 10f);
        SeatTagController[] seats = new SeatTagController[5];
        MainSceneController.Instance.Clear();
        for (int i = 0; i < 5; i++)
        {
            GameObject tag = new GameObject("Tag" + i);
            tag.layer = LayerMask.NameToLayer("SeatTag");
            tag.transform.parent = rot.transform;
            // The seats lie on a ring of radius 3, 72 degrees apart. Seat 0's local (0, 0, -3)
            // puts it at world (0, -3, 7), the seat nearest the camera.
            tag.transform.localPosition = Quaternion.Euler(0f, 72f * i, 0f) * new Vector3(0f, 0f, -3f);
            tag.AddComponent<BoxCollider>();
            seats[i] = tag.AddComponent<SeatTagController>();
            seats[i].SeatIndex = i;
        }
        object[] lua = TestHost.Lua.DoString(@"
            local scene = { spins = 0 }
            MainSceneController.Instance:SetLuaObj(scene)
            MainSceneController.Instance:SetOnSpin(function(self) self.spins = self.spins + 1 end)
            MainSceneController.Instance:Start()
            return function() return scene.spins end");
        // Three models for five seats: the empty seats turn with the rest.
        Animator[] models = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            models[i] = Make("Model" + i, typeof(Animator)).GetComponent<Animator>();
            MainSceneController.Instance.Add(models[i].gameObject, false);
        }
        TestHost.Steps(1);
        Action<int> click = index =>
        {
            // Aims the mouse at the screen point of the seat that currently has this SeatIndex,
            // then lets the controller handle the click.
            Input.mousePosition = Camera.main.WorldToScreenPoint(seats.First(s => s.SeatIndex == index).transform.position);
            MainSceneController.Instance.OnClick();
        };

        // Seat 1 turns the carousel one step back, seat 2 one step on; seat 0 plays its model.
        click(1);
        // Listed in tag order, the indices become 2, 0, 4, 1, 3. Tag1, which sat at 72 degrees, is
        // now index 0, and the tween target of -72 degrees turns it to the front.
        Assert.Equal(new[] { 2, 0, 4, 1, 3 }, seats.Select(s => s.SeatIndex));
        Assert.Equal(1.0, ((LuaFunction)lua[0]).Call()[0]);
        Assert.Equal(-72f, rot.GetComponent<TweenRotation>().to.y);
        TestHost.Steps(20);
        Near(Quaternion.Euler(0f, -72f, 0f) * Vector3.forward, rot.transform.forward);
        // The seat now indexed 2 is Tag0. Clicking it turns the carousel back a step and restores
        // indices 0 to 4.
        click(2);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, seats.Select(s => s.SeatIndex));
        Assert.Equal(2.0, ((LuaFunction)lua[0]).Call()[0]);
        TestHost.Steps(20);
        click(0);
        // Clicking the front seat sets Action on that seat's model, and the asserts expect 11.
        Assert.Equal(11, models[0].GetInteger("Action"));
        MainSceneController.Instance.ReleaseLua();
        MainSceneController.Instance.Clear();
    }

    [Fact]
    public void SpawnGroupShadowAndUIEffectDoTheirSceneWork()
    {
        SpawnGroup group = Make("Group", typeof(SpawnGroup)).GetComponent<SpawnGroup>();
        group.Name = "Spawn";
        // GetAnimLength returns 0 with no Animation, with no clip named after Name, and again once
        // Name changes. With a clip of that name it returns the clip's 2.5.
        Assert.Equal(0f, group.GetAnimLength());
        group.Anim = group.gameObject.AddComponent<Animation>();
        Assert.Equal(0f, group.GetAnimLength());
        group.Anim.AddClip(new AnimationClip { length = 2.5f }, "Spawn");
        Assert.Equal(2.5f, group.GetAnimLength());
        group.Name = "Other";
        Assert.Equal(0f, group.GetAnimLength());

        GameObject target = Make("Target");
        Shadow shadow = Make("Shadow", typeof(Shadow)).GetComponent<Shadow>();
        shadow.transform.position = new Vector3(0f, 0.1f, 0f);
        shadow.Target = target;
        target.transform.position = new Vector3(3f, 5f, 2f);
        // The shadow keeps its own y of 0.1 and takes the target's x and z. The first placement is
        // checked after two frames, and a later move after one.
        TestHost.Steps(2);
        Near(new Vector3(3f, 0.1f, 2f), shadow.transform.position);
        target.transform.position = new Vector3(-1f, 7f, 4f);
        TestHost.Steps(1);
        Near(new Vector3(-1f, 0.1f, 4f), shadow.transform.position);

        UIPanel panel = Make("Panel", typeof(UIPanel)).GetComponent<UIPanel>();
        panel.startingRenderQueue = 3100;
        GameObject effect = Make("Effect", typeof(SkinnedMeshRenderer));
        Material material = effect.GetComponent<Renderer>().sharedMaterial = new Material("fx");
        UIEffect follows = effect.AddComponent<UIEffect>();
        follows.Depend = panel;
        follows.DependOffset = 2;
        Renderer lone = Make("Lone", typeof(SkinnedMeshRenderer)).GetComponent<Renderer>();
        lone.sharedMaterial = new Material("fx");
        lone.gameObject.AddComponent<UIEffect>().runOnlyOnce = true;
        TestHost.Steps(1);
        // The render queue is the panel's startingRenderQueue plus DependOffset, 3100 + 2 = 3102,
        // and it follows the panel when that changes to 3200. A renderer with no panel gets 3500.
        Assert.Equal(3102, material.renderQueue);
        Assert.Equal(3500, lone.sharedMaterial.renderQueue);
        panel.startingRenderQueue = 3200;
        TestHost.Steps(1);
        Assert.Equal(3202, material.renderQueue);
        // With runOnlyOnce set, the component has disabled itself by the second frame.
        Assert.False(lone.GetComponent<UIEffect>().enabled);
    }

    [Fact]
    public void CalcCenterKeepsTheWeightedCentreOfItsObjects()
    {
        GameObject a = Make("A"), b = Make("B"), c = Make("C");
        a.transform.position = new Vector3(2f, 0f, 0f);
        b.transform.position = new Vector3(4f, 0f, 0f);
        c.transform.position = new Vector3(0f, 0f, 8f);
        CalcCenter.Clear();
        CalcCenter.Add(1, a.transform, 1);
        CalcCenter.Add(2, b.transform, 3);
        CalcCenter.Add(3, c.transform, 4);
        TestHost.Steps(1);
        // The centre is a weighted mean with weights 1, 3 and 4: x = (2·1 + 4·3 + 0·4) / 8 = 1.75
        // and z = 8·4 / 8 = 4. Distance gives 2 between A and B, and 0 for an unknown id.
        Near(new Vector3(1.75f, 0f, 4f), CalcCenter.Center);
        Assert.Equal(2f, CalcCenter.Distance(1, 2));
        Assert.Equal(0f, CalcCenter.Distance(1, 9));

        b.transform.position = new Vector3(8f, 0f, 0f);
        CalcCenter.WeightUpdate(1, 0);
        CalcCenter.Remove(3);
        TestHost.Steps(1);
        // With A's weight at 0 and C removed, only B still has weight, so the centre is B's new
        // position.
        Near(new Vector3(8f, 0f, 0f), CalcCenter.Center);

        // A destroyed object drops out; with nothing left the centre stays where it was.
        UnityEngine.Object.Destroy(b);
        CalcCenter.WeightUpdate(1, 2);
        // B is gone by the second frame and A now has weight 2, so the centre is A's (2, 0, 0).
        // Once the list is cleared, moving A leaves the centre there.
        TestHost.Steps(2);
        Near(new Vector3(2f, 0f, 0f), CalcCenter.Center);
        CalcCenter.Clear();
        a.transform.position = Vector3.one;
        TestHost.Steps(1);
        Near(new Vector3(2f, 0f, 0f), CalcCenter.Center);
    }
}
