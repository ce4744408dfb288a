// The game's jobs, played through play/'s scenes on the engine stand-in with keys, clicks and frames.
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene with Begin, drives it through Play.Do commands or direct Engine frames,
/// then checks scene names, found objects, transforms and the scripts' static fields. Most tests
/// end by asserting that Engine.exceptions is still 0.
/// </summary>
public class GameTests
{
    /// <summary>Starts a run in the scene, as if the stages before it were cleared.</summary>
    static void Begin(string scene, int stageCount = 0)
    {
        Play.Start(scene);
        MessageWindowManager.stageCount = stageCount;
    }

    static void Run(params string[] commands)
    {
        // Play.Do returning false fails the test with the command text as its message. A mistyped
        // or unhandled command therefore stops the test at that step instead of being skipped.
        foreach (string command in commands) Assert.True(Play.Do(command), command);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The lookup by name runs on every access, so it yields null once the object is destroyed,
    /// which the ending test relies on.
    /// </summary>
    static GameObject Girl => GameObject.Find("女の子");

    [Fact]
    public void Title_starts_through_the_load_screen_shows_the_controls_and_exits()
    {
        Begin("Title");
        Run("click exit");
        // A click on exit only needs to set Application.quitting; the scene is started again below
        // for the remaining checks.
        Assert.True(Application.quitting);

        Begin("Title");
        // The canvas is fetched before the click so that its enabled flag can be read after the
        // controls are opened and closed.
        Canvas controls = GameObject.Find("ControlsCanvas").GetComponent<Canvas>();
        // Waiting 0.1 s lets the title scripts run before the first click.
        Run("wait 0.1", "click controls");
        Assert.True(controls.enabled);
        Run("press space");
        Assert.False(controls.enabled);
        // The change to LoadScene comes between 1.9 s and 2.1 s after start is clicked, and
        // StartStage 1 follows within 3 more seconds.
        Run("click start", "wait 1.9");
        Assert.Equal("Title", Scene);
        Run("wait 0.2");
        Assert.Equal("LoadScene", Scene);
        Run("wait 3");
        Assert.Equal("StartStage 1", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Load_screen_routes_by_the_stage_count()
    {
        // The pairs map a stage count to the expected next scene: 0 goes to Stage1, 1 to Stage2
        // and 2 to ClearStage. Each load screen switches between 2.9 s and 3.1 s.
        foreach (var (count, next) in new[] { (0, "Stage1"), (1, "Stage2"), (2, "ClearStage") })
        {
            // Begin reloads LoadScene on every pass, so the previous pass's scene change does not
            // carry over.
            Begin("LoadScene", count);
            Run("wait 2.9");
            Assert.Equal("LoadScene", Scene);
            Run("wait 0.2");
            Assert.Equal(next, Scene);
            Assert.Equal(0, Engine.exceptions);
        }
    }

    [Fact]
    public void Message_window_closes_on_space_answers_a_prompt_and_stays_one_across_loads()
    {
        Begin("Title");
        Run("wait 0.1");
        MessageWindowManager.Open("plain");
        Assert.Contains("plain", Play.Screen());
        Run("press space");
        Assert.DoesNotContain("plain", Play.Screen());

        // Open2 shows a prompt with Yes and No buttons. The short wait lets the buttons appear
        // before the screen is read.
        MessageWindowManager.Open2("prompt?");
        Run("wait 0.1");
        Assert.Contains("buttons: Yes No", Play.Screen());
        Run("click yes");
        // Clicking yes stores true in Yes_or_No and hides both the prompt text and the buttons.
        Assert.True(MessageWindowManager.Yes_or_No);
        Assert.DoesNotContain("prompt?", Play.Screen());
        Assert.DoesNotContain("Yes", Play.Screen());

        // The window found before the load must be the same object afterwards, and exactly one
        // MessageWindowManager may exist. This shows the window is kept across the load and not
        // duplicated.
        GameObject window = GameObject.Find("MessageWindow");
        Run("click start", "wait 2.1");
        Assert.Equal("LoadScene", Scene);
        Assert.Same(window, GameObject.Find("MessageWindow"));
        Assert.Single(Engine.Objects, o => o.GetComponent<MessageWindowManager>() != null);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Girl_walks_unless_the_overlay_is_up_shows_her_power_and_turns_with_the_mouse()
    {
        Begin("StartStage 1");
        // Space closes the opening message. Holding w for 1 s moves her 10 units along z, so she
        // walks at 10 units per second.
        Run("press space", "hold w 1");
        Assert.Equal(10, Girl.transform.position.z, 1);
        // Any nonzero overlay alpha blocks walking, so her z stays at 10. The alpha is reset to 0
        // because it is static and later steps need to move.
        MessageWindowManager.alpha = 0.5f;
        Run("hold w 1");
        Assert.Equal(10, Girl.transform.position.z, 1);
        MessageWindowManager.alpha = 0;

        // Each arrow key spawns its effect clone in the frame it is pressed, and the clone is gone
        // one frame after release.
        foreach (var (key, effect) in new[] { (KeyCode.UpArrow, "加熱エフェクト(Clone)"), (KeyCode.DownArrow, "冷却エフェクト(Clone)") })
        {
            Input.Press(key);
            Engine.Frame();
            Assert.NotNull(GameObject.Find(effect));
            Input.Release(key);
            Engine.Frame();
            Assert.Null(GameObject.Find(effect));
        }

        // A mouse move of 1.8 turns her to a yaw of 90 degrees. Walking 1 s then moves her 10
        // units along x instead of z.
        Run("mouse 1.8 1", "hold w 1");
        Assert.Equal(90, Girl.transform.eulerAngles.y, 1);
        Assert.Equal(10, Girl.transform.position.x, 1);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Heat_and_cold_change_only_the_near_object_within_limits_and_a_stage_start_resets_them()
    {
        Begin("Stage1");
        GameObject disappearing = GameObject.Find("DisappearBlock"), freezing = GameObject.Find("FreezeBlock");
        // After 5.1 s of walking she is beside the first ice. One second of heat takes its value
        // from 10 to 20, while the other three temperatures keep their values, and the bar reads
        // 0.20.
        Run("press space", "hold w 5.1", "hold up 1");
        Assert.Equal(20, TemperatureManager.Temperature_Stage1_Ice1, 1);
        Assert.Equal(10, TemperatureManager.Temperature_Stage1_Ice2);
        Assert.Equal(20, TemperatureManager.Temperature_Stage1_Grass);
        Assert.Equal(35, TemperatureManager.Temperature_Stage1_Key);
        Assert.Contains("temperature bar 0.20", Play.Screen());

        // Four more seconds of heat would give 60, but the value stops at 51. Both blocks are
        // deactivated.
        Run("hold up 4");
        Assert.Equal(51, TemperatureManager.Temperature_Stage1_Ice1);
        Assert.False(disappearing.activeSelf);
        Assert.False(freezing.activeSelf);
        // Six seconds of cold would give 51 − 60 = −9, but the value stops at −1. Both blocks
        // become active again.
        Run("hold down 6");
        Assert.Equal(-1, TemperatureManager.Temperature_Stage1_Ice1);
        Assert.True(disappearing.activeSelf);
        Assert.True(freezing.activeSelf);

        // Placing her at z −30, away from every object, hides the temperature bar.
        Girl.transform.position = new Vector3(0, 0, -30);
        Run("wait 0.1");
        Assert.DoesNotContain("temperature bar", Play.Screen());
        // Reloading Stage1 restores Ice1 to 10 and the shared Temperature to 20.
        SceneManager.LoadScene("Stage1");
        Run("wait 0.1");
        Assert.Equal(10, TemperatureManager.Temperature_Stage1_Ice1);
        Assert.Equal(20, TemperatureManager.Temperature);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Stage1_opens_hints_melts_ice_breaks_glass_and_the_cold_key_leads_back()
    {
        Begin("Stage1");
        Run("wait 0.1");
        Assert.Contains("水の玉の中に吸い込まれてしまったみたいだ", Play.Screen());
        // Entering Stage1 raises stageCount to 1 even though Begin passed 0.
        Assert.Equal(1, MessageWindowManager.stageCount);
        // Walking 2.4 s, which is 24 units, reaches the signboard, and its hint replaces the
        // opening message.
        Run("press space", "hold w 2.4");
        Assert.Contains("看板に何か書いてある", Play.Screen());

        // Heat for 3.1 s beside the ice removes Model2 and makes 氷_0 kinematic.
        Run("press space", "hold w 2.7", "hold up 3.1");
        Assert.Null(GameObject.Find("Model2"));
        Assert.True(GameObject.Find("氷_0").GetComponent<Rigidbody>().isKinematic);

        // Cold alone for 2.1 s leaves the glass intact. Heating for 4.2 s and then cooling for 4.2
        // s swaps it for the broken glass, which is gone 3.6 s later.
        Run("hold w 4", "hold down 2.1");
        Assert.NotNull(GameObject.Find("ガラス"));
        Run("hold up 4.2", "hold down 4.2");
        Assert.Null(GameObject.Find("ガラス"));
        Assert.NotNull(GameObject.Find("割れたガラス"));
        Run("wait 3.6");
        Assert.Null(GameObject.Find("割れたガラス"));

        // Cold at the key starts the timeline and hides the stage UI. After 8.6 s the game is back
        // at StartStage 1.
        Run("hold w 14.6", "hold down 3.6");
        Assert.Equal(PlayState.Playing, GameObject.Find("Timeline").GetComponent<PlayableDirector>().state);
        Assert.False(GameObject.Find("StageUI").GetComponent<Canvas>().enabled);
        Run("wait 8.6");
        Assert.Equal("StartStage 1", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Stage2_takes_the_items_raises_the_plane_rides_the_elevator_freezes_the_bridge_and_leads_back()
    {
        Begin("Stage2", 1);
        // Four item prompts are accepted at successive distances. The count then stands at 3 and
        // the bucket flag is set.
        Run("press space", "hold w 2.4", "click yes", "hold w 10.8", "click yes", "hold w 3.8", "click yes", "hold w 3.6", "click yes");
        Assert.Equal(3, GetItem.itemCount);
        Assert.True(GetItem.getBucket);

        Run("hold w 3.8");
        // Items is captured before heating so that its scale can be checked afterwards.
        GameObject items = GameObject.Find("Items");
        Assert.NotNull(items);
        // Heat raises the plane to at least y 24, shrinks Items below scale 1 and swings the first
        // hinge child to 50 degrees.
        Run("hold up 2.1", "wait 2.3");
        Assert.True(GameObject.Find("Plane").transform.position.y >= 24);
        Assert.True(items.transform.localScale.x < 1);
        Assert.Equal(50, GameObject.Find("Hinges").transform.GetChild(0).localEulerAngles.y, 1);

        Run("hold w 3.6", "click yes", "press space", "hold up 2.6", "click yes", "wait 7");
        // Comparing the ToString output compares the printed, rounded coordinates rather than
        // exact floats.
        Assert.Equal(new Vector3(-6, 15, 190).ToString(), Girl.transform.position.ToString());
        Assert.True(GameObject.Find("ElevatorCage").GetComponent<Animator>().enabled);

        // The bridge's second child has a collider that is off until the bridge is cooled for 2.1
        // s. One second of heat turns it off again.
        MeshCollider bridge = GameObject.Find("IceBredge").transform.GetChild(1).GetComponent<MeshCollider>();
        Assert.False(bridge.enabled);
        Run("hold w 0.8", "hold down 2.1");
        Assert.True(bridge.enabled);
        Run("hold up 1");
        Assert.False(bridge.enabled);

        Run("hold w 4.8", "hold down 3.6", "wait 8.6");
        Assert.Equal("StartStage 1", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Start_stage_after_stage1_explodes_and_swaps_teleporters_and_after_stage2_opens_the_doors()
    {
        // With stage count 1 the ball is removed, two explosion clones appear, Teleporter1 gives
        // way to Teleporter2, the gate is removed and she faces 270 degrees.
        Begin("StartStage 1", 1);
        Run("wait 0.1");
        Assert.Null(GameObject.Find("玉"));
        Assert.Equal(-155, GameObject.Find("爆発(Clone)").transform.position.x);
        Assert.NotNull(GameObject.Find("爆発 (1)(Clone)"));
        Assert.Null(GameObject.Find("Teleporter1"));
        Assert.NotNull(GameObject.Find("Teleporter2"));
        Assert.Null(GameObject.Find("ゲート"));
        Assert.Equal(270, Girl.transform.eulerAngles.y, 1);
        Assert.Contains("もう1本あったら扉が開くかもしれない", Play.Screen());

        // The item state is set directly. Walking to the load screen must reset both the count and
        // the bucket flag.
        GetItem.itemCount = 3;
        GetItem.getBucket = true;
        Run("press space", "mouse 3.6 1", "hold w 13.5");
        Assert.Equal("LoadScene", Scene);
        Assert.Equal(0, GetItem.itemCount);
        Assert.False(GetItem.getBucket);

        // With stage count 2 the two hinge children stand at 230 and 130 degrees after 2.3 s, the
        // second ball is gone and the gate remains.
        Begin("StartStage 1", 2);
        Run("wait 2.3");
        Transform hinge = GameObject.Find("Hinge").transform;
        Assert.Equal(230, hinge.GetChild(0).localEulerAngles.y, 1);
        Assert.Equal(130, hinge.GetChild(1).localEulerAngles.y, 1);
        Assert.Null(GameObject.Find("玉 (1)"));
        Assert.NotNull(GameObject.Find("ゲート"));
        Run("press space", "mouse -1.8 1", "hold w 6");
        Assert.Equal("LoadScene", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Clear_stage_shows_the_balloon_message_sends_balloons_and_walking_on_plays_the_movie()
    {
        Begin("ClearStage", 2);
        // The first balloon clone is already past x 10 after 1 s.
        Run("wait 1");
        Assert.Contains("気球がある", Play.Screen());
        GameObject first = GameObject.Find("気球(Clone)");
        Assert.True(first.transform.position.x > 10);
        // About 120 s later a second balloon clone exists, and the first has reached x 600 or more
        // and has lost its MoveBallun component.
        Run("wait 119.1");
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "気球(Clone)"));
        Assert.True(first.transform.position.x >= 600);
        Assert.Null(first.GetComponent<MoveBallun>());
        Run("press space", "hold w 4.5");
        Assert.Equal("ClearMovie", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Ending_lets_the_girl_go_fades_in_and_returns_to_the_title()
    {
        Begin("ClearMovie", 2);
        // She is still present at 16.2 s and destroyed by 16.4 s. The Cooldown text then starts
        // fully transparent and is partly faded in 4 s later.
        Run("wait 16.2");
        Assert.NotNull(Girl);
        Run("wait 0.2");
        Assert.Null(Girl);
        Text cooldown = GameObject.Find("Cooldown").GetComponent<Text>();
        Assert.Equal(0, cooldown.color.a);
        Run("wait 4");
        Assert.InRange(cooldown.color.a, 0.1f, 0.99f);
        Run("wait 6.5");
        Assert.Equal("Title", Scene);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void Post_effect_draws_the_camera_image_through_the_filter()
    {
        Begin("StartStage 1");
        Run("wait 0.1");
        // The drawn screen colour is compared to three decimal places.
        Assert.Equal(0.8f, Engine.screen.color.r, 3);
        Assert.Equal(0.9f, Engine.screen.color.g, 3);
    }

    [Fact]
    public void A_declined_item_stays_and_is_offered_again_only_after_walking_away()
    {
        Begin("Stage2", 1);
        // Declining leaves the item in place and closes the prompt. The prompt does not reopen
        // while she stays nearby.
        Run("press space", "hold w 2.4", "click no", "wait 1");
        Assert.Equal(0, GetItem.itemCount);
        Assert.NotNull(GameObject.Find("小さい氷"));
        Assert.DoesNotContain("アイテムをとる？", Play.Screen());
        // A mouse move of 3.6 turns her 180 degrees, so she walks away and back. This reopens the
        // prompt.
        Run("mouse 3.6 1", "hold w 0.6", "mouse 3.6 1", "hold w 0.6");
        Assert.Contains("アイテムをとる？", Play.Screen());
        Run("click yes", "wait 0.1");
        Assert.Equal(1, GetItem.itemCount);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void A_hint_shows_again_only_after_the_girl_was_away_from_every_hint()
    {
        Begin("Stage1");
        // The signboard hint is read and closed before she is moved.
        Run("press space", "hold w 2.4", "press space");
        // At z 50 the ice hint stays hidden straight after the signboard hint. It appears only
        // after a visit to z 42, away from every hint.
        Girl.transform.position = new Vector3(0, 0, 50);
        Run("wait 0.1");
        Assert.DoesNotContain("氷だ", Play.Screen());
        Girl.transform.position = new Vector3(0, 0, 42);
        Run("wait 0.1");
        Girl.transform.position = new Vector3(0, 0, 50);
        Run("wait 0.1");
        Assert.Contains("氷だ", Play.Screen());
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void A_declined_or_cooled_elevator_ride_or_one_walked_away_from_is_offered_again_while_hot()
    {
        Begin("Stage2", 1);
        GetItem.getBucket = true;
        Run("press space");
        // The bucket flag is set directly and she is placed at z 130. The first prompt there is
        // accepted and the next message closed.
        Girl.transform.position = new Vector3(0, 0, 130);
        Run("wait 0.1", "click yes", "press space");
        // Going to z 110 and back counts as walking away from the ride.
        Girl.transform.position = new Vector3(0, 0, 110);
        Run("wait 0.1");
        Girl.transform.position = new Vector3(0, 0, 130);
        // Heat for 2.6 s offers the ride, and declining it leaves the offer open.
        Run("hold up 2.6");
        Assert.Contains("エレベーターに乗る?", Play.Screen());
        Run("click no", "wait 0.1");
        Assert.Contains("エレベーターに乗る?", Play.Screen());

        // A brief cooling before accepting cancels the ride. She stays at z 130 and the prompt
        // closes until heat is applied again.
        Run("hold down 0.2", "click yes", "wait 7");
        Assert.Equal(130, Girl.transform.position.z, 1);
        Assert.DoesNotContain("エレベーターに乗る?", Play.Screen());
        Run("hold up 0.3");
        Assert.Contains("エレベーターに乗る?", Play.Screen());
        Run("click yes", "wait 7");
        // The accepted ride carries her to z 190.
        Assert.Equal(190, Girl.transform.position.z, 1);
        Assert.Equal(0, Engine.exceptions);
    }

    [Fact]
    public void An_ice_block_that_fell_below_minus_150_comes_back_to_its_start()
    {
        Begin("Stage1");
        Run("wait 0.1");
        GameObject ice = GameObject.Find("氷_1");
        // Any position below y −150 sends the ice back to its starting height of 0.
        ice.transform.position = new Vector3(0, -151, 160);
        Run("wait 0.1");
        Assert.Equal(0, ice.transform.position.y);
    }

    [Fact]
    public void A_melted_ice_gives_no_hint_and_no_exception_until_it_shows_again()
    {
        Begin("Stage1");
        // After the melt, walking away and back gives no ice hint.
        Run("press space", "hold w 5.1", "press space", "hold up 3.1");
        Assert.Null(GameObject.Find("Model2"));
        Run("mouse 3.6 1", "hold w 0.8", "mouse 3.6 1", "hold w 0.8");
        Assert.DoesNotContain("氷だ", Play.Screen());
        Assert.Equal(0, Engine.exceptions);

        // Two seconds of cold brings the ice back, after which the hint appears again.
        Run("hold down 2", "press space", "mouse 3.6 1", "hold w 0.8", "mouse 3.6 1", "hold w 0.8");
        Assert.Contains("氷だ", Play.Screen());
        Assert.Equal(0, Engine.exceptions);
    }
}
