/*
 * Drives Level1 through scripted steps passed to Start and Play, then reads the results back with
 * Get, Position, Active and AnimatorOf. The steps are touches, mouse moves, clicks, calls by
 * method name, trigger enters and exits, and frame counts. Together the tests check the dragon's
 * controls: the drag stick and top speed, dash and bash buttons with one shared cooldown, mouse
 * targeting, light and zoom triggers, and a player path that takes control away and gives it back.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>
    /// Feeds one moved touch per frame: x starts at x and grows by dx each frame, y stays 500 and
    /// the fourth number is dx; Drag(30, 1000, 10) runs x from 1000 to 1290.
    /// </summary>
    void Drag(int frames, float x, float dx)
    {
        for (int i = 0; i < frames; i++) Play($"touch 0 moved {x + i * dx} 500 {dx} 0", "frames 1");
    }

    [Fact]
    public void ADraggedStickPushesTheDragonUpToTopSpeedTurnsItAndTheCameraFollows()
    {
        Start("scene Level1", "frames 1");
        Drag(30, 1000, 10);
        Rigidbody body = Get<Rigidbody>("Dragon");
        // After 30 frames of rightward drag the speed has to sit just under 0.6, more than 0.57 of
        // it along +x, with the dragon's forward turned past 0.5 in x.
        Assert.InRange(body.velocity.magnitude, 0.57f, 0.6f);
        Assert.True(body.velocity.x > 0.57f);
        Assert.True((GameObject.Find("Dragon").transform.rotation * Vector3.forward).x > 0.5f);
        Assert.True(Position("CameraController").x > 0.1f);
        Assert.True(Active("ControlStick"));
        // With no save prepared, both dash buttons have to stay hidden while the stick shows.
        Assert.False(Active("Dash_L") || Active("Dash_R"));
        // Ending the touch hides the stick, and 30 frames later the speed has dropped below 0.3.
        Play("touch 0 ended 1300 500 0 0", "frames 30");
        Assert.False(Active("ControlStick"));
        Assert.True(body.velocity.magnitude < 0.3f);
    }

    [Fact]
    public void UnlockedButtonsShowOnTheFreeSideAndDashAndBashShareOneCooldown()
    {
        SaveGame(game => game.dragonData.ablt_dash = true);
        PlayerPrefs.SetInt("dialogShown50", 1);
        Start("scene Level1", "frames 1");
        Drag(3, 300, 10);
        // A stick at x 300 to 320 shows the right-hand dash button; Bash_R stays hidden with only
        // ablt_dash set in the save.
        Assert.True(Active("Dash_R"));
        Assert.False(Active("Dash_L") || Active("Bash_R"));
        Play("click Dash_R");
        Drag(20, 330, 10);
        Assert.True(Get<Rigidbody>("Dragon").velocity.magnitude > 0.7f);
        Assert.True(AnimatorOf("Dragon").GetBool("Dash"));
        // The bash call 20 frames after the dash click is refused and the one 62 frames after it
        // is taken, so the shared cooldown ends somewhere in between.
        Play("call InputController bashClicked", "frames 1");
        Assert.False(AnimatorOf("Dragon").GetBool("Bash"));
        Play("frames 41", "call InputController bashClicked", "frames 1");
        Assert.True(AnimatorOf("Dragon").GetBool("Bash"));
        // Releasing the stick hides the dash button within 12 frames; a new stick at x 1000 to
        // 1020 then shows the left-hand button instead.
        Play("touch 0 ended 600 500 0 0", "frames 12");
        Assert.False(Active("Dash_R"));
        Drag(3, 1000, 10);
        Assert.True(Active("Dash_L"));
        Assert.False(Active("Dash_R"));
    }

    [Fact]
    public void TheDashButtonDashes()
    {
        Start("scene Level1", "frames 1", "click DashButton", "frames 1");
        Assert.True(AnimatorOf("Dragon").GetBool("Dash"));
    }

    [Fact]
    public void AHeldMouseSetsTheTargetPulledToMaxDistanceVertically()
    {
        Start("scene Level1", "frames 1", "call PlayerInput setDragon Dragon", "mouse 680 360", "frames 1");
        Vector3 target = Get<PlayerInput>("PlayerInput").getTarget();
        // The mouse is 40 pixels right of x 640 on row 360, so x has to be 40 × 1.15 × 1.2 / 720 ≈
        // 0.0767 and y 0.
        Assert.Equal(40 * 1.15f * 1.2f / 720, target.x, 3);
        Assert.Equal(0, target.y, 3);
        Play("mouse 640 720", "frames 1");
        // Row 720 is 360 rows from row 360, which by the same scale would give 360 × 1.15 × 1.2 /
        // 720 = 0.69, so 0.6 is the cap; letting the button go keeps the last target.
        Assert.Equal(0.6f, Get<PlayerInput>("PlayerInput").getTarget().y, 3);
        Play("mouse up", "frames 1");
        Assert.Equal(0.6f, Get<PlayerInput>("PlayerInput").getTarget().y, 3);
    }

    [Fact]
    public void LeavingALightTriggerCallsTheBuddyOnOneSideAndDismissesItOnTheOther()
    {
        Start("scene Level1", "frames 1");
        Place("Dragon", 10, -1.5f);
        // Without ablt_light, after an exit from below and 90 frames, the buddy is at (10, 1, 0).
        Play("exit LightTrigger Dragon", "frames 90");
        Assert.Equal(new Vector3(10, 1, 0), Position("LightBuddy"));
        Data.dragonData.ablt_light = true;
        // With ablt_light set mid-scene, the same exit from below brings the buddy within 0.2 of
        // the dragon; an exit from above at y 1.5 sends it back near (10, 1, 0).
        Play("exit LightTrigger Dragon", "frames 90");
        Assert.True(Vector3.Distance(Position("LightBuddy"), Position("Dragon")) < 0.2f);
        Place("Dragon", 10, 1.5f);
        Play("exit LightTrigger Dragon", "frames 90");
        Assert.True(Vector3.Distance(Position("LightBuddy"), new Vector3(10, 1, 0)) < 0.1f);
    }

    [Fact]
    public void ZoomZonesSetTheCameraDistanceByTheSide()
    {
        Start("scene Level1", "frames 1");
        PlayerMovement movement = Get<PlayerMovement>("Dragon");
        Place("Dragon", 11, -0.5f);
        Play("enter ZoomCameraTo Dragon");
        // Entering from below at y -0.5 gives -2 and leaving gives -3; from above at y 0.5 the two
        // values swap, so the side decides along with enter or exit.
        Assert.Equal(-2, movement.camOffsetZ);
        Play("exit ZoomCameraTo Dragon");
        Assert.Equal(-3, movement.camOffsetZ);
        Place("Dragon", 11, 0.5f);
        Play("enter ZoomCameraTo Dragon");
        Assert.Equal(-3, movement.camOffsetZ);
        Play("exit ZoomCameraTo Dragon");
        Assert.Equal(-2, movement.camOffsetZ);
    }

    [Fact]
    public void APlayerPathTakesControlPushesThroughItsPointsWithBlindersAndGivesControlBack()
    {
        Start("scene Level1", "frames 1");
        Place("Dragon", 12.5f, 0);
        Play("enter PlayerWaypoint Dragon", "frames 10");
        // Ten frames after entering at x 12.5 the player has no control, the end music plays and
        // the top blinder is 50 high.
        Assert.False(Get<TouchInput>("InputController")._UserControlActive);
        Assert.True(DataController.dataController.endMusic.isPlaying);
        Assert.Equal(50, Get<RectTransform>("BlinderTop").sizeDelta.y);
        // Steps one frame at a time until control comes back, at most 900 times, so a path that
        // never ends can't hang the test.
        int frames = 0;
        while (!Get<TouchInput>("InputController")._UserControlActive && frames++ < 900) Play("frames 1");
        // Control returns with the dragon within 0.1 of (14, 0, 0) and the bottom blinder 120
        // high; 30 frames later the top blinder is back to 0.
        Assert.True(Vector3.Distance(Position("Dragon"), new Vector3(14, 0, 0)) < 0.1f);
        Assert.Equal(120, Get<RectTransform>("BlinderBottom").sizeDelta.y);
        Play("frames 30");
        Assert.Equal(0, Get<RectTransform>("BlinderTop").sizeDelta.y);
    }
}
