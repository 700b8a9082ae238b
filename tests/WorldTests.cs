/*
 * Tests of enemies, triggers, waypoint movement and how things look, in the Level1 and End scenes.
 * Enemies and triggers are driven with enter and collide commands naming the object touched and
 * the one touching it. The tests check animator flags, sounds, log lines and positions. Route
 * turns the patrol fish's positions, frame by frame, into a string of waypoint letters, so the
 * movement kinds can be compared as text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void LuresPuffersUrchinsAndTentaclesAttackWhatTheyShould()
    {
        // A lure entered by the dragon makes the monster fish attack and sends the puffer off
        // faster than 3.
        Start("scene Level1", "frames 1", "enter Lure Dragon");
        Assert.True(AnimatorOf("MonsterFish").GetBool("Attack"));
        Assert.True(Get<Rigidbody>("Puffer").velocity.magnitude > 3);
        // Puffer and spikes do not attack when touched by an enemy, only by the dragon. The urchin
        // attacks and plays its sound when an enemy touches it.
        Play("collide Puffer Enemy", "collide Spikes Enemy");
        Assert.False(AnimatorOf("Puffer").GetBool("AttackTrigger") || AnimatorOf("SpikyPuffer").GetBool("AttackTrigger"));
        Play("collide Puffer Dragon", "collide Spikes Dragon", "collide SeaUrchin Enemy");
        Assert.True(AnimatorOf("Puffer").GetBool("AttackTrigger") && AnimatorOf("SpikyPuffer").GetBool("AttackTrigger"));
        Assert.True(AnimatorOf("SeaUrchin").GetBool("AttackTrigger") && Get<AudioSource>("SeaUrchin").isPlaying);
        // The tentacle attacks an enemy, but it stays asleep until the dragon enters
        // EnableChildren and two frames pass.
        Play("enter Tentacle Enemy");
        Assert.True(AnimatorOf("Tentacle").GetBool("Attack"));
        Assert.False(AnimatorOf("Tentacle").GetBool("Awake"));
        Play("enter EnableChildren Dragon", "frames 2");
        Assert.True(AnimatorOf("Tentacle").GetBool("Awake") && Get<AudioSource>("Tentacle").isPlaying);
    }

    [Fact]
    public void TheSpecialMonsterFishSwimsToItsGoalOnceEnabledAndKillsTheDragon()
    {
        // Once enabled, the special fish is still at (8, 3) after 14 frames, and 30 frames later
        // it has moved right. Touching it kills the dragon, and within 49 frames a new dragon
        // object replaces the old one.
        Start("scene Level1", "frames 1", "enter EnableObject Dragon", "frames 14");
        Assert.Equal(new Vector3(8, 3, 0), Position("SpecialMonsterfish"));
        Play("frames 30");
        Assert.True(Position("SpecialMonsterfish").x > 8);
        GameObject before = GameObject.Find("Dragon");
        Play("enter SpecialMonsterfish Dragon");
        Assert.True(AnimatorOf("SpecialMonsterfish").GetBool("Attack"));
        Play("frames 49");
        Assert.NotSame(before, GameObject.Find("Dragon"));
    }
}

public class TriggerTests : GameTest
{
    [Fact]
    public void EnableParentWakesThePatrolAfterItsStartDelayAndEnableDisableObjectHidesOutsideItsLevels()
    {
        Start("scene Level1");
        // With a start delay of 1 s the patrol fish stays at (0, 3, 0). An enemy entering
        // EnableParent does not move it, nor do the first 30 frames after the dragon enters, but 3
        // more frames do.
        Get<WaypointMovement>("PatrolFish").startDelay = 1;
        Play("frames 30");
        Assert.Equal(new Vector3(0, 3, 0), Position("PatrolFish"));
        // OldSign shows at level 0. It is hidden after level 2 is completed and the level reloads.
        Assert.True(Active("OldSign"));
        Play("enter EnableParent Enemy", "frames 30");
        Assert.Equal(new Vector3(0, 3, 0), Position("PatrolFish"));
        Play("enter EnableParent Dragon", "frames 30");
        Assert.Equal(new Vector3(0, 3, 0), Position("PatrolFish"));
        Play("frames 3");
        Assert.NotEqual(new Vector3(0, 3, 0), Position("PatrolFish"));
        Play("call DataController completeLevel 2", "scene Level1", "frames 1");
        Assert.False(Active("OldSign"));
    }

    [Fact]
    public void EndTriggerAndTriggerTesterLog()
    {
        // The test expects the log lines on Console.Error. Error is redirected to a buffer and
        // restored in finally, so later tests write to the usual stream.
        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        System.Console.SetError(log);
        try
        {
            // EndTrigger logs only when the dragon enters it, while TriggerTester also logs for an
            // enemy.
            Start("scene Level1", "frames 1", "enter EndTrigger Enemy", "enter TriggerTester Enemy");
            Assert.DoesNotContain("Initiate level ending", log.ToString());
            Assert.Contains("TriggerTester: Triggered!", log.ToString());
            Play("enter EndTrigger Dragon");
            Assert.Contains("Initiate level ending", log.ToString());
        }
        finally
        {
            System.Console.SetError(error);
        }
    }
}

public class MovementTests : GameTest
{
    /// <summary>
    /// The waypoint positions Route checks against, labelled A, B and C in this order.
    /// </summary>
    static readonly Vector3[] points = { new Vector3(0, 3, 0), new Vector3(1, 3, 0), new Vector3(1, 4, 0) };

    /// <summary>The waypoints the patrolling fish passes, A to C, with * where it jumps.</summary>
    string Route(WaypointMovement._behaviourEnum kind, int frames)
    {
        // Each call reloads Level1, so several routes in one test all start from the scene's
        // initial state.
        Play("scene Level1");
        WaypointMovement fish = Get<WaypointMovement>("PatrolFish");
        fish._waypointBehaviour = kind;
        fish.wakeOnStart = true;
        string route = "";
        Vector3 last = fish.transform.position;
        // The loop stops early once the fish deactivates, which the Once route relies on.
        for (int i = 0; i < frames && fish.gameObject.activeSelf; i++)
        {
            Play("frames 1");
            Vector3 p = fish.transform.position;
            // A move of more than 0.2 in one frame counts as a jump and is marked with *.
            if (Vector3.Distance(p, last) > 0.2f) route += "*";
            last = p;
            for (int k = 0; k < 3; k++)
                if (Vector3.Distance(p, points[k]) < 0.12f && !route.EndsWith("ABC"[k])) route += "ABC"[k];
        }
        return route;
    }

    [Fact]
    public void ThePatrolReturnsAlongItsPathAndChasesANearDragon()
    {
        Start();
        Assert.StartsWith("ABCBAB", Route(WaypointMovement._behaviourEnum.Return, 400));
        // Placed near the path at (0.5, 3.3), the dragon is within 0.2 of the fish after 90
        // frames.
        Place("Dragon", 0.5f, 3.3f);
        Play("frames 90");
        Assert.True(Vector2.Distance(Position("PatrolFish"), Position("Dragon")) < 0.2f);
    }

    [Fact]
    public void LoopSwimsBackRepeatJumpsBackAndOnceStopsAtTheEnd()
    {
        Start();
        // Loop swims from C back to A without a jump. Repeat jumps from C to A. Once stops at C
        // and deactivates.
        Assert.StartsWith("ABCAB", Route(WaypointMovement._behaviourEnum.Loop, 400));
        Assert.StartsWith("ABC*AB", Route(WaypointMovement._behaviourEnum.Repeat, 300));
        Assert.Equal("ABC", Route(WaypointMovement._behaviourEnum.Once, 300));
        Assert.False(Active("PatrolFish"));
    }

    [Fact]
    public void CreateWaypointsKeepsPlacedMarkersAndLaysOutTheRest()
    {
        Start("scene Level1");
        // With five waypoints, Waypoint_2 keeps its placed spot (1, 4, 0), and Waypoint_3 and
        // Waypoint_4 get the positions asserted. Going down to two removes Waypoint_2 and
        // Waypoint_4 but keeps Waypoint_1.
        Get<WaypointMovement>("PatrolFish")._numberOfWaypoints = 5;
        Play("call PatrolFish createWaypoints");
        Assert.Equal(new Vector3(1, 4, 0), Position("Waypoint_2"));
        Assert.Equal(new Vector3(0.8f, 3, 0), Position("Waypoint_3"));
        Assert.Equal(new Vector3(1, 3, 0), Position("Waypoint_4"));
        Get<WaypointMovement>("PatrolFish")._numberOfWaypoints = 2;
        Play("call PatrolFish createWaypoints");
        Assert.False(Active("Waypoint_2") || Active("Waypoint_4"));
        Assert.True(Active("Waypoint_1"));
    }

    [Fact]
    public void TheEndDragonWandersInsideItsArea()
    {
        // After 900 frames the end dragon is inside x 19–31 and y 74–82, the area around (25, 78).
        // It has moved over 0.5 from that point and swims no faster than 1.
        Start("scene End", "frames 900");
        Vector3 p = Position("EndDragon");
        Assert.InRange(p.x, 19, 31);
        Assert.InRange(p.y, 74, 82);
        Assert.True(Vector3.Distance(p, new Vector3(25, 78, 0)) > 0.5f);
        Assert.True(Get<Rigidbody>("EndDragon").velocity.magnitude <= 1.001f);
    }
}

public class LookTests : GameTest
{
    [Fact]
    public void TheDragonTakesItsTypeAgeScaleWaveAndSpeed()
    {
        // Age 60 and the Fast type take effect after one frame. Blend shape 1 goes to 100, the age
        // shape to 40, the y scale to 0.98, and the Speed parameter to 0.012.
        Start("scene Level1");
        Data.dragonData.age = 60;
        Appearance look = Get<Appearance>("Dragon");
        look.dragonType = Appearance.ApearanceEnum.Fast;
        look.wave = true;
        Play("frames 1");
        SkinnedMeshRenderer mesh = GameObject.Find("DragonModel").GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(100, mesh.GetBlendShapeWeight(1));
        Assert.Equal(40, mesh.GetBlendShapeWeight(BlendShapes.Age));
        Assert.Equal(0.98f, look.transform.localScale.y, 3);
        Assert.True(AnimatorOf("Dragon").GetBool("Wave"));
        Assert.Equal(0.012f, AnimatorOf("Dragon").GetFloat("Speed"), 4);
        Assert.False(AnimatorOf("Dragon").GetBool("Hit") || AnimatorOf("Dragon").GetBool("Dash") || AnimatorOf("Dragon").GetBool("Bash"));
    }

    [Fact]
    public void TheLevelFadesInFromBlackAndFadeOutDarkensOverItsTime()
    {
        // The fade starts black and loses 1/45 of its alpha per frame, so it is clear after 45
        // frames. fadeOut 1 reaches 0.5 after 15 frames and 1 after 31.
        Start("scene Level1", "frames 1");
        UnityEngine.UI.Image fade = Get<UnityEngine.UI.Image>("Fade");
        Assert.Equal(1 - 1 / 45f, fade.color.a, 3);
        Play("frames 45");
        Assert.Equal(0, fade.color.a);
        Play("call Fade fadeOut 1", "frames 15");
        Assert.Equal(0.5f, fade.color.a, 3);
        Play("frames 16");
        Assert.Equal(1, fade.color.a);
    }

    [Fact]
    public void TheScreenIsSetTo30FpsAnd720LinesAndTheStatsShowEveryTwoSeconds()
    {
        // Level setup sets 30 fps, 1280×720 and a sleep timeout of -1. The stats text is empty at
        // first, and after 61 frames it shows fps, level, speed and the three abilities.
        Start("scene Level1", "frames 1");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.Equal("", TextOf("FrameRate") ?? "");
        Play("frames 61");
        Assert.Matches(@"^ \d+\.\d\d fps\n Level: 0\n Speed: 0.6\n Dash: False\n Light: False\n Bash: False$", TextOf("FrameRate"));
    }
}
