/*
 * Tests of a level scene: where the dragon spawns and how it looks from the save, the pause
 * dialog, the exit fade, checkpoints, oxygen, damage, death and pickups. Save files written before
 * Start set the starting state. DragonController fields are set directly to shorten waits. Hints
 * appear in a dialog panel and are closed with CustomOK. PlayerPrefs flags such as FirstHit are
 * set ahead of time where a test needs a later dialog to come first. Many checks count exact
 * frames.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TheLevelPlacesTheDragonAtTheSavedSpawnWithItsAgeAndShowsTheDashDialogOnce()
    {
        // Spawn 1 is at x = 10. Both the dragon and the camera start there, and the dragon sits at
        // depth 0.5.
        SaveGame(game =>
        {
            game.dragonData.spawnID = 1;
            game.dragonData.age = 40;
            game.dragonData.ablt_dash = true;
        });
        Start("scene Level1");
        Assert.Equal(new Vector3(10, 0, 0.5f), Position("Dragon"));
        Assert.Equal(new Vector3(10, 0, 0.5f), Position("CameraController"));
        Play("frames 1");
        Assert.Equal(40, Get<Appearance>("Dragon").age);
        // Age 40 gives a scale of 0.82 once one frame has run.
        Assert.Equal(0.82f, GameObject.Find("Dragon").transform.localScale.x, 3);
        Assert.False(Active("DialogPanel"));
        // The dash hint shows 17 frames after loading. Once dismissed, it does not show again when
        // the level reloads.
        Play("frames 16");
        Assert.Equal("You learned to dash! Press the dash button to swim fast.", TextOf("DialogText"));
        Play("click CustomOK", "scene Level1", "frames 20");
        Assert.False(Active("DialogPanel"));
    }

    [Fact]
    public void TheMenuButtonPausesAndAsksNoStaysYesSavesAndGoesToTheAquarium()
    {
        // The menu button sets Time.timeScale to 0 while the dialog waits. Cancel restores 1 and
        // stays in Level1.
        Start("scene Level1", "frames 1", "click MenuButton");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Go back to the aquarium?", TextOf("DialogText"));
        Play("click CustomCancel", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level1", Engine.sceneName);
        // Food set while in the level must reach the save file when OK leaves for the aquarium.
        Data.playerData.food = 4;
        Play("click MenuButton", "click CustomOK", "frames 1");
        Assert.Equal("Aquarium", Engine.sceneName);
        Assert.Equal(4, Saved.playerData.food);
    }

    [Fact]
    public void TheExitDarkensAsTheDragonNearsAndLoadsItsSceneWithinOneUnit()
    {
        // After the dragon enters the exit trigger, placing it at 21.2 gives a fade alpha of about
        // 0.4. At 20.5 the aquarium loads, and spawn ID 1 is saved.
        Start("scene Level1", "frames 50", "enter ExitTrigger Dragon");
        Place("Dragon", 21.2f, 0);
        Play("frames 1");
        Assert.Equal(0.4f, Get<UnityEngine.UI.Image>("Fade").color.a, 1);
        Place("Dragon", 20.5f, 0);
        Play("frames 1");
        Assert.Equal("Aquarium", Engine.sceneName);
        Assert.Equal(1, Saved.dragonData.spawnID);
    }

    [Fact]
    public void EnteringASpawnMakesItTheActiveCheckpoint()
    {
        Start("scene Level1", "frames 1");
        // Spawn markers show their state by material name. Only the active checkpoint uses
        // ActiveSpawn, and entering a marker stores its ID in the dragon data.
        Assert.Equal("ActiveSpawn", Get<Renderer>("Spawn0").material.name);
        Play("enter Spawn1 Dragon");
        Assert.Equal("ActiveSpawn", Get<Renderer>("Spawn1").material.name);
        Assert.Equal("InactiveSpawn", Get<Renderer>("Spawn0").material.name);
        Assert.Equal(1, Data.dragonData.spawnID);
    }

    [Fact]
    public void OxygenFallsRisesAtAFountainAndTheBarFlashesUnder100()
    {
        Start("scene Level1", "frames 1");
        // From 100, oxygen falls by one in 185 frames. The bar's width is oxygen / 300 of 240
        // pixels: 99 / 300 × 240 = 79.2.
        Dragon._oxygen = 100;
        Play("frames 185");
        Assert.Equal(99, Dragon._oxygen);
        Assert.Equal(99 / 300f * 240, Get<RectTransform>("OxygenBar").sizeDelta.x, 2);
        Assert.Equal("You are running out of air. Find an oxygen fountain!", TextOf("DialogText"));
        Play("click CustomOK", "frames 31");
        // With the dialog closed, the bar flashes below 100, so its colour is not white after 31
        // frames.
        Assert.NotEqual(Color.white, Get<UnityEngine.UI.Image>("OxygenBar").color);
        // In the fountain the sound plays and the bar is white again. After 181 frames oxygen is
        // 104, and the bubbles hint is shown.
        Play("enter OxyFountain Dragon", "frames 181");
        Assert.True(Get<AudioSource>("OxyFountain").isPlaying);
        Assert.Equal(Color.white, Get<UnityEngine.UI.Image>("OxygenBar").color);
        Assert.Equal(104, Dragon._oxygen);
        Assert.Equal("Stay in the bubbles to breathe.", TextOf("DialogText"));
        Play("click CustomOK", "frames 30");
        // Oxygen rises in steps of 5 from 99. So after 30 more frames it is at least 124 and
        // differs from 99 by a multiple of 5.
        int breathing = Dragon._oxygen;
        Assert.True(breathing >= 124 && (breathing - 99) % 5 == 0, "oxygen " + breathing);
        // Leaving the fountain stops the sound. One point is lost within 6 frames, then none in
        // the next 150.
        Play("exit OxyFountain Dragon", "frames 6");
        Assert.False(Get<AudioSource>("OxyFountain").isPlaying);
        Assert.Equal(breathing - 1, Dragon._oxygen);
        Play("frames 150");
        Assert.Equal(breathing - 1, Dragon._oxygen);
    }

    [Fact]
    public void WithoutOxygenTheFirstLifeGoesAfter11TicksAndEachNextAfter6()
    {
        PlayerPrefs.SetInt("FirstLowOxygen", 1);
        Start("scene Level1", "frames 1");
        Dragon._oxygen = 1;
        // A duration of 0.01 s makes the ticks follow frames. Counting from the frame oxygen hits
        // 0, the first life goes after 22 frames and the second after 12 more. That matches the 11
        // and 6 ticks in the test's name at two frames per tick.
        Dragon._oxygenDuration = 0.01f;
        int frame = 0;
        while (Dragon._oxygen > 0) { Play("frames 1"); frame++; }
        int empty = frame;
        while (Dragon._lives == 3) { Play("frames 1"); frame++; }
        Assert.Equal(22, frame - empty);
        int first = frame;
        while (Dragon._lives == 2) { Play("frames 1"); frame++; }
        Assert.Equal(12, frame - first);
    }

    [Fact]
    public void AnEnemyHitsKnocksBackAndThenIgnoresHitsForHalfASecond()
    {
        // One hit takes lives from 3 to 2, knocks the dragon back along -x at 0.9965, plays its
        // sound and shows the hit hint.
        Start("scene Level1", "frames 1", "collide Enemy Dragon");
        Assert.Equal(2, Dragon._lives);
        Assert.Equal(new Vector3(-0.9965f, 0, 0).ToString(), Get<Rigidbody>("Dragon").velocity.ToString());
        Assert.True(Get<AudioSource>("Dragon").isPlaying);
        Assert.Equal("Ouch! Enemies hurt you. Keep away from them.", TextOf("DialogText"));
        Play("click CustomOK", "frames 1");
        Assert.True(AnimatorOf("Dragon").GetBool("Hit"));
        // Hits at 1 and 14 frames after the counted hit are ignored. Three frames later a hit
        // counts, which is about half a second at the 30 fps target.
        Play("collide Enemy Dragon", "frames 13", "collide Enemy Dragon");
        Assert.Equal(2, Dragon._lives);
        Play("frames 3", "collide Enemy Dragon");
        Assert.Equal(1, Dragon._lives);
        // The health bar shows lives out of 10 across 240 pixels: 1 / 10 × 240 = 24.
        Assert.Equal(1 / 10f * 240, Get<RectTransform>("HealthBar").sizeDelta.x, 2);
    }

    [Fact]
    public void TheFirstDeathWaitsForItsDialogThenFadesSavesAndReloads()
    {
        PlayerPrefs.SetInt("FirstHit", 1);
        Start("scene Level1", "frames 1");
        Dragon._lives = 1;
        GameObject before = GameObject.Find("Dragon");
        // While the death dialog is open nothing reloads: 60 frames later the same dragon object
        // is still there.
        Play("collide Enemy Dragon", "frames 60");
        Assert.Equal("You ran out of health. Try again from the last checkpoint.", TextOf("DialogText"));
        Assert.Same(before, GameObject.Find("Dragon"));
        // After OK the screen fades and lives 0 are saved. Twenty frames later a new dragon has 3
        // lives.
        Play("click CustomOK", "frames 30");
        Assert.True(Get<UnityEngine.UI.Image>("Fade").color.a > 0.6f);
        Assert.Equal(0, Saved.dragonData.lives);
        Play("frames 20");
        Assert.NotSame(before, GameObject.Find("Dragon"));
        Assert.Equal(3, Dragon._lives);

        before = GameObject.Find("Dragon");
        Dragon._lives = 1;
        // A second death shows no dialog, so a new dragon replaces the old one within 49 frames of
        // the hit.
        Play("frames 20", "collide Enemy Dragon", "frames 49");
        Assert.NotSame(before, GameObject.Find("Dragon"));
    }

    [Fact]
    public void PickupsAddToTheDragonSaveShowTheirDialogOnceAndStayCollected()
    {
        Start("scene Level1", "frames 1", "enter GemPickup Dragon");
        Assert.Equal("1", TextOf("GemCounter"));
        Assert.Equal(1, Saved.playerData.gems);
        Assert.Equal("A gem! Spend gems in the encyclopedia.", TextOf("DialogText"));
        // Entering the collected gem again adds nothing. A food pickup gives 5 and shows its own
        // hint.
        Play("click CustomOK", "enter GemPickup Dragon", "enter FoodPickup Dragon");
        Assert.Equal(1, Dragon._gems);
        Assert.Equal("5", TextOf("FoodCounter"));
        Assert.Equal(5, Saved.playerData.food);
        Assert.Equal("Food! Bring it to the fish in your aquarium.", TextOf("DialogText"));
        // Gems added by a call show no dialog.
        Play("click CustomOK", "call Dragon addGems 1");
        Assert.False(Active("DialogPanel"));
        // At 8 lives a heart gives 2, reaching 10. The sprite hides at once, and the object is
        // gone 61 frames later.
        Dragon._lives = 8;
        Play("enter HealthPickup Dragon");
        Assert.Equal(10, Dragon._lives);
        Assert.Equal("A heart gives you back some health.", TextOf("DialogText"));
        Assert.False(Get<SpriteRenderer>("HealthPickup").enabled);
        Play("click CustomOK", "frames 61");
        Assert.False(Active("HealthPickup"));
        // After a reload all three pickups stay collected, and the gem counter shows both gems.
        Play("scene Level1", "frames 1");
        Assert.False(Active("GemPickup") || Active("FoodPickup") || Active("HealthPickup"));
        Assert.Equal("2", TextOf("GemCounter"));
    }
}
