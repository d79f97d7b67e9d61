/*
 * Exercises the game's rules as xUnit tests against live Unity scenes. Each test restarts a scene
 * through Scenes, then uses the Play helpers to advance frames, press keys, move spawned clones
 * and switch AI states, and finally asserts on states, positions, scale, colours or the game
 * state. Most tests wait two frames so the spawned clones exist before they are looked up. One
 * test writes a stage file into the data folder and always removes it again.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the jobs rest on.
public class Rules {
    [Fact]
    public void StageSelectHoldsAtBothEnds() {
        // Left on the first stage must keep Stage1 enlarged to 1.1, and two rights from there stop
        // on Stage2, so the choice holds at both ends instead of wrapping.
        Scenes.Start("StageSelect");
        Play.Press(KeyCode.LeftArrow);
        Assert.Equal(1.1f, Play.Find("Stage1").transform.localScale.x);
        Play.Press(KeyCode.RightArrow);
        Play.Press(KeyCode.RightArrow);
        Assert.Equal(1.1f, Play.Find("Stage2").transform.localScale.x);
    }

    [Fact]
    public void MapNumberPastThePrefabsIsPrefabZeroAndTextThrows() {
        // The file lands in the real data folder, so the finally block deletes it even if an
        // assertion or the expected throw fails.
        var path = Application.dataPath + "/StageData/Stage9.txt";
        try {
            // Map number 7 is past the prefabs, and the expected Floor clone at the origin shows
            // it falls back to prefab zero.
            File.WriteAllText(path, "7,1\n");
            Scenes.Start("Stage1");
            // The number is set after the scene starts but before the first frame, so that frame's
            // generation reads Stage9.
            BaseScripts.getInstance().generateStageNumber = 9;
            Play.Frames(1);
            Assert.Equal(new Vector3(0, 0, 0), Play.At("Floor(Clone)"));
            // A non-numeric cell must make the next frame's parse throw FormatException.
            File.WriteAllText(path, "1,x\n");
            Scenes.Start("Stage1");
            BaseScripts.getInstance().generateStageNumber = 9;
            Assert.Throws<FormatException>(() => Play.Frames(1));
        }
        finally {
            File.Delete(path);
        }
    }

    [Fact]
    public void NoSignIsPlacedOnceTheCounterIsAtItsMaximum() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var counter = Play.Get<FieldSignCounter>("Player(Clone)");
        // Setting the maximum equal to the current count puts the counter at its limit, so Space
        // must place no sign.
        counter._maxSignNumber = counter._currentSignNumber;
        Play.Press(KeyCode.Space);
        Assert.Null(Play.Find("MoveTrafficSign(Clone)"));
    }

    [Fact]
    public void SignChoiceHoldsAtTheListEndsWhileTheMenuWraps() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var player = Play.Get<Player>("Player(Clone)");
        // From index 0, Q keeps the sign number at 0 while the highlight wraps back to
        // SignButton5. With six buttons, seven E presses take the highlight from 5 to 12, which
        // wraps to 0, while the number climbs only to 5 and stops.
        Play.Press(KeyCode.Q);
        Assert.Equal(0, player.hyousiki_number);
        Assert.Equal(Play.Selected, Play.Get<Image>("SignButton5").color);
        for (int i = 0; i < 7; i++) Play.Press(KeyCode.E);
        Assert.Equal(5, player.hyousiki_number);
        Assert.Equal(Play.Selected, Play.Get<Image>("SignButton0").color);
    }

    [Theory]
    [InlineData(0, typeof(StateMove))]
    [InlineData(1, typeof(StateFirstMove))]
    [InlineData(2, typeof(StateWait))]
    [InlineData(4, typeof(StateRotateLeft90))]
    [InlineData(5, typeof(StateRotateRight90))]
    public void SignGivesTheGirlItsState(int sign, Type state) {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        var signs = Play.Get<Player>("Player(Clone)").hyousiki_rist;
        // The sign is rotated 180 degrees about y. After one frame the girl must be in the
        // matching state and stand at the sign's x of 6.5, with z within 0.2 of -10.5.
        UnityEngine.Object.Instantiate(signs[sign], new Vector3(6.5f, 0, -10.5f), Quaternion.Euler(0, 180, 0));
        Play.Frames(1);
        Assert.IsType(state, Play.State(girl));
        Assert.Equal(6.5f, girl.transform.position.x);
        Assert.Equal(-10.5, girl.transform.position.z, 0.2);
    }

    [Fact]
    public void BoarSignFreezesABoarOncePerStayAndLeavesTheGirlAsSheWas() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        var boar = Play.Get<BoarAI>("Boar(Clone)");
        var sign = Play.At("BoarTrafficSign(Clone)");
        // Both start waiting so neither walks away during the checks.
        girl.ChangeState(new StateWait());
        boar.ChangeState(new StateWait());
        // The girl is half a unit from the sign and is expected on the sign's exact spot, still
        // waiting. The boar is four units off.
        girl.transform.position = sign + new Vector3(0, 0, 0.5f);
        boar.transform.position = sign + new Vector3(-4, 0, 0);
        Play.Frames(1);
        Assert.IsType<StateWait>(Play.State(girl));
        Assert.Equal(sign, girl.transform.position);
        // At one unit the boar stays in StateWait, so the freeze needs the boar on the sign.
        boar.transform.position = sign + new Vector3(-1, 0, 0);
        Play.Frames(1);
        Assert.IsType<StateWait>(Play.State(boar));
        // One frame with both away ends the earlier stay. The boar's next visit then freezes it
        // and zeroes its controller.
        girl.transform.position = sign + new Vector3(0, 0, 3);
        boar.transform.position = sign + new Vector3(-4, 0, 0);
        Play.Frames(1);
        boar.transform.position = sign;
        Play.Frames(1);
        Assert.IsType<StateEternalWait>(Play.State(boar));
        Assert.Equal(0, boar.controller.radius + boar.controller.height);
    }

    [Theory]
    [InlineData(typeof(StateRotate180), 180)]
    [InlineData(typeof(StateRotateLeft90), 270)]
    [InlineData(typeof(StateRotateRight90), 90)]
    public void TurnEndsOnItsExactAngleAndWalks(Type turn, float yaw) {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        // Activator builds the turn from its Type, so one theory covers all three turns.
        girl.ChangeState((StateBase)Activator.CreateInstance(turn));
        // Within 55 frames each turn must end on its exact yaw and hand over to StateMove with a
        // move vector of length 4.
        Play.Frames(55);
        Assert.IsType<StateMove>(Play.State(girl));
        Assert.Equal(yaw, girl.transform.eulerAngles.y, 0.001);
        Assert.Equal(4, girl.moveVector.magnitude, 0.001);
    }

    [Fact]
    public void WaitWalksAgainAfterWaitSecond() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        girl.ChangeState(new StateWait());
        // At 245 frames she still waits. Ten more frames must find her walking.
        Play.Frames(245);
        Assert.IsType<StateWait>(Play.State(girl));
        Play.Frames(10);
        Assert.IsType<StateMove>(Play.State(girl));
    }

    [Fact]
    public void GirlTurnsAtAWallOnlyWhenFreeAndIgnoresTheBoarThatKillsHer() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var girl = Play.Get<GirlAI>("Girl(Clone)");
        // Her starting state at this wall point gives StateEternalWait, not a turn. Only after a
        // StateMove does the same spot give StateRotate180.
        girl.transform.position = new Vector3(6, 0, -1.2f);
        Play.Frames(1);
        Assert.IsType<StateEternalWait>(Play.State(girl));
        girl.transform.position = new Vector3(6, 0, -4);
        Play.Frames(1);
        girl.ChangeState(new StateMove());
        girl.transform.position = new Vector3(6, 0, -1.2f);
        Play.Frames(1);
        Assert.IsType<StateRotate180>(Play.State(girl));
        // The manager is captured before the hit. Unity's bool conversion makes Assert.False pass
        // once the object is destroyed.
        var manager = Play.Find("GameManager");
        girl.ChangeState(new StateMove());
        Play.Find("Boar(Clone)").transform.position = girl.transform.position;
        Play.Frames(1);
        Assert.IsType<StateMove>(Play.State(girl));
        Assert.False(manager);
    }

    [Fact]
    public void BoarIgnoresItsOwnCollidersTurnsAtOthersAndKillsOnTouchingThePlayer() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        var boar = Play.Get<BoarAI>("Boar(Clone)");
        // A child collider touching the boar must not make it turn.
        var tusk = new GameObject("Tusk");
        tusk.AddComponent<BoxCollider>();
        tusk.transform.parent = boar.transform;
        tusk.transform.position = boar.transform.position;
        Play.Frames(1);
        Assert.IsType<StateMove>(Play.State(boar));
        boar.transform.position = new Vector3(10, 0, -1.2f);
        Play.Frames(1);
        Assert.IsType<StateRotate180>(Play.State(boar));
        var manager = Play.Find("GameManager");
        // Putting the boar on the player must end with the captured manager destroyed.
        boar.transform.position = Play.At("Player(Clone)");
        Play.Frames(1);
        Assert.False(manager);
    }

    [Fact]
    public void GoalCountsTheGirlOnly() {
        Scenes.Start("Stage1");
        Play.Frames(70);
        // After 70 frames, the player is moved onto the goal. Game state must then read 1, which
        // the test name takes as the goal not counting the player.
        Play.Find("Player(Clone)").transform.position = Play.At("Goal(Clone)");
        Play.Frames(1);
        Assert.Equal(1, Play.GameState());
    }

    [Fact]
    public void StepTowardsAWallLeavesThePlayerInPlace() {
        Scenes.Start("Stage1");
        Play.Frames(2);
        // Holding left for 31 frames must leave the player at (2, 0, -10).
        Play.Frames(31, KeyCode.LeftArrow);
        Assert.Equal(new Vector3(2, 0, -10), Play.At("Player(Clone)"));
    }
}
