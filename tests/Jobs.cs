using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through the stand-in's frame loop, as the game joins its scripts.
static class Play {
    /// <summary>
    /// Must equal the _selectedColor that the Stage scene gives the sign menu.
    /// </summary>
    public static readonly Color Selected = new Color(1, 0.8f, 0, 1);

    public static void Frames(int count, params KeyCode[] keys) {
        for (int i = 0; i < count; i++) Engine.Frame(keys);
    }

    // The keys down for one frame, then released for one, so that the next press counts again.
    public static void Press(params KeyCode[] keys) {
        Frames(1, keys);
        Frames(1);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static Vector3 At(string name) => Find(name).transform.position;
    public static float Alpha(string name) => Get<Image>(name).color.a;

    public static object Field(object target, string name) {
        // GetField does not find private fields of base classes, so each type is tried in turn. A
        // name that no type has ends in NullReferenceException once the walk passes object.
        for (var type = target.GetType(); ; type = type.BaseType) {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field.GetValue(target);
        }
    }

    public static StateBase State(BaseCharacter character) => (StateBase)Field(character, "state");
    public static int GameState() => (int)Field(Get<GameManager>("GameManager"), "state");
}

// One test a job of the game.
public class Jobs {
    [Fact]
    public void TitleFadesInAndLoadsStageSelectOnceFadedToBlack() {
        Scenes.Start("Title");
        Play.Frames(1);
        // After one frame the cover has only started to fade; 70 frames later it is clear.
        Assert.InRange(Play.Alpha("Fade"), 0.5f, 0.99f);
        Play.Frames(70);
        Assert.Equal(0, Play.Alpha("Fade"));
        Play.Frames(1, KeyCode.Space);
        // Space blacks the cover out at once, and the scene changes only on the next frame.
        Assert.Equal(1, Play.Alpha("Fade"));
        Assert.Equal("Title", Application.loadedLevelName);
        Play.Frames(1);
        Assert.Equal("StageSelect", Application.loadedLevelName);
    }

    [Fact]
    public void StageSelectScalesTheChoiceAndStoresItsNumber() {
        Scenes.Start("StageSelect");
        Play.Press(KeyCode.RightArrow);
        // The chosen icon grows to 1.1 and the others shrink to 0.8, while z stays 1.
        Assert.Equal(new Vector3(1.1f, 1.1f, 1), Play.Find("Stage2").transform.localScale);
        Assert.Equal(new Vector3(0.8f, 0.8f, 1), Play.Find("Stage1").transform.localScale);
        Play.Frames(1, KeyCode.Return);
        Assert.Equal(2, BaseScripts.getInstance().generateStageNumber);
        Assert.Equal("Stage1", Application.loadedLevelName);
    }

    [Fact]
    public void StageIsBuiltFromTheChosenMap() {
        Scenes.Start("Stage1");
        // This is set after Start but before the first frame, which is when the map is built.
        BaseScripts.getInstance().generateStageNumber = 2;
        Play.Frames(1);
        Assert.Equal(new Vector3(8, 0, -2), Play.At("Goal(Clone)"));
        Assert.Equal(21 + 4, UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Count(c => c.name == "Wall(Clone)"));
        Assert.Equal(5.4, Camera.main.orthographicSize, 0.001);
        // Compared as text with two decimals, so float rounding in the camera maths does not fail
        // it.
        Assert.Equal(new Vector3(9.6f, 8, -13.2f).ToString(), Camera.main.transform.position.ToString());
    }

    [Fact]
    public void CoverStartsTheCountdownThatFreesTheGirl() {
        Scenes.Start("Stage1");
        Play.Frames(1);
        Assert.Equal(1, Play.GameState());
        // Ten seconds show as 1 and 0; 225 frames later, 6 remain.
        Assert.Equal(new[] { "1", "0" }, Digits());
        Play.Frames(225);
        Assert.Equal(0, Play.Alpha("Fade"));
        Assert.Equal(new[] { "0", "6" }, Digits());
        Assert.IsType<StateEternalWait>(Play.State(Play.Get<GirlAI>("Girl(Clone)")));
        Play.Frames(290);
        Assert.Equal(2, Play.GameState());
        // The countdown object is gone once it runs out, and the girl walks.
        Assert.Null(Play.Find("CountDown"));
        Assert.IsType<StateMove>(Play.State(Play.Get<GirlAI>("Girl(Clone)")));
    }

    static string[] Digits() => new[] { "Tens", "Ones" }.Select(n => Play.Get<SpriteRenderer>(n).sprite.name).ToArray();

    [Fact]
    public void PlayerStepsOneTileFacingTheCameraYaw() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var player = Play.Find("Player(Clone)");
        Play.Frames(1, KeyCode.UpArrow);
        Assert.Equal(1, player.GetComponent<Animator>().GetFloat("MoveDistance"));
        Play.Frames(35);
        // One step is one tile of 2, so z goes from -10 to -8.
        Assert.Equal(-8, player.transform.position.z, 0.07);
        Assert.Equal(2, player.transform.position.x);
        Assert.Equal(0, player.GetComponent<Animator>().GetFloat("MoveDistance"));
        // 330 is the camera's yaw of -30.
        Assert.Equal(330, player.transform.eulerAngles.y, 0.01);
    }

    [Fact]
    public void PlayerPlacesTheChosenSignAndRemovesIt() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        Play.Press(KeyCode.E);
        Play.Press(KeyCode.E);
        // Two E presses from sign 0 select sign 2, WaitTrafficSign.
        Assert.Equal(Play.Selected, Play.Get<Image>("SignButton2").color);
        Play.Press(KeyCode.Space);
        Assert.Equal(Play.At("Player(Clone)"), Play.At("WaitTrafficSign(Clone)"));
        Play.Frames(1);
        Play.Press(KeyCode.LeftShift);
        Assert.Null(Play.Find("WaitTrafficSign(Clone)"));
    }

    [Fact]
    public void SignSnapsTheGirlOntoItsTileAndTurnsHerBack() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        // Index 3 is Rotate180TrafficSign, turned to face back.
        UnityEngine.Object.Instantiate(Play.Get<Player>("Player(Clone)").hyousiki_rist[3], new Vector3(6.5f, 0, -7), Quaternion.Euler(0, 180, 0));
        girl.ChangeState(new StateMove());
        Play.Frames(25);
        Assert.Equal(new Vector3(6.5f, 0, -7), girl.transform.position);
        Assert.IsType<StateRotate180>(Play.State(girl));
        Play.Frames(55);
        Assert.IsType<StateMove>(Play.State(girl));
        Assert.True(girl.transform.position.z < -7);
    }

    [Fact]
    public void GirlStaysFrozenAndReturnCyclesHerStates() {
        Scenes.Start("Stage1");
        Play.Frames(100);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        Assert.Equal(new Vector3(6, 0, -10), girl.transform.position);
        Play.Press(KeyCode.Return);
        Assert.IsType<StateMove>(Play.State(girl));
        Play.Press(KeyCode.Return);
        Assert.IsType<StateFirstMove>(Play.State(girl));
        Assert.Equal(8, girl.moveVector.magnitude, 0.001);
        Play.Press(KeyCode.Return);
        Assert.IsType<StateRotateRight90>(Play.State(girl));
    }

    [Fact]
    public void BoarWalksAndPicksANewCourseEveryOneToFourSeconds() {
        var output = Console.Out;
        var log = new StringWriter();
        // The boar's choices are counted from its setState lines. The writer is restored in
        // finally, so a failure leaves output as it was.
        Console.SetOut(log);
        try {
            Scenes.Start("Stage1");
            Play.Frames(1);
            Assert.IsType<StateMove>(Play.State(Play.Get<BoarAI>("Boar(Clone)")));
            Play.Frames(499);
        }
        finally {
            Console.SetOut(output);
        }
        var choices = log.ToString().Split('\n').Count(line => line.StartsWith("setState"));
        // 500 frames are taken as 10 seconds: one first choice, then at least 10 / 4 = 2 and at
        // most 10 more at one to four seconds each.
        Assert.InRange(choices, 1 + 10 / 4, 1 + 10);
    }

    [Fact]
    public void GirlAtTheGoalBlacksOutTheMenuAndShowsTheResult() {
        Scenes.Start("Stage1");
        Play.Frames(70);
        Play.Find("Girl(Clone)").transform.position = Play.At("Goal(Clone)");
        Play.Frames(1);
        Assert.Equal(3, Play.GameState());
        Assert.Equal(1, Play.Alpha("MenuFade"));
        Assert.NotNull(Play.Find("Result"));
    }

    [Fact]
    public void FallingAndZReloadTheStageAndMLeavesIt() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var manager = Play.Find("GameManager");
        Play.Find("Player(Clone)").transform.position = new Vector3(2, -11, -10);
        Play.Frames(2);
        // A destroyed object tests false, so this shows that the stage reloaded and the old
        // manager went.
        Assert.False(manager);
        manager = Play.Find("GameManager");
        Play.Frames(2);
        Play.Find("Girl(Clone)").transform.position = new Vector3(6, -11, -10);
        Play.Frames(2);
        Assert.False(manager);
        manager = Play.Find("GameManager");
        Play.Frames(70);
        // Z is pressed once the cover is clear after 70 frames, and the reload shows a frame
        // later.
        Play.Frames(1, KeyCode.Z);
        Play.Frames(1);
        Assert.False(manager);
        Assert.Equal("Stage1", Application.loadedLevelName);
        Play.Frames(1, KeyCode.M);
        Assert.Equal("StageSelect", Application.loadedLevelName);
    }

    [Fact]
    public void CreditSpaceGoesToStageSelect() {
        Scenes.Start("Credit");
        Play.Frames(1, KeyCode.Space);
        Assert.Equal("StageSelect", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerStartSpawnsThePlayerAndHides() {
        Scenes.Start("Stage1");
        Play.Frames(1);
        Assert.Equal(new Vector3(2, 0, -10), Play.At("Player(Clone)"));
        // The start marker is hidden, so Find no longer sees it.
        Assert.Null(Play.Find("PlayerStart(Clone)"));
    }

    [Fact]
    public void CursorBobsAboutItsStartAndMoveSlidesAlongX() {
        Scenes.Start("Stage1");
        Play.Frames(6);
        Assert.True(Play.At("DirectionCursor").y < -0.01f);
        Play.Frames(19);
        Assert.Equal(0, Play.At("DirectionCursor").y, 0.0001);
        Scenes.Start("Credit");
        Play.Frames(3);
        Assert.Equal(3, Play.At("CreditText").x);
    }

    [Fact]
    public void SingletonKeepsTheStageNumberAcrossLoadsAndDestroysByName() {
        Scenes.Start("Credit");
        var instance = BaseScripts.getInstance();
        instance.generateStageNumber = 2;
        Application.LoadLevel("StageSelect");
        Play.Frames(1);
        // The same instance survives the load, still holding 2.
        Assert.Same(instance, BaseScripts.getInstance());
        Assert.Equal(2, instance.generateStageNumber);
        instance.destroy("StageSelect");
        // A name with no object does nothing.
        instance.destroy("Nothing");
        Play.Frames(1);
        Assert.Null(Play.Find("StageSelect"));
    }
}
