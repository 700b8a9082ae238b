/*
 * Scene tests for the encyclopedia and the aquarium. Each test loads a scene with the example's
 * commands, advances frames, and then checks UI text, which objects are active, the save file and
 * component fields. The Wiki tests turn pages with button clicks and with touch swipes, and they
 * unlock a gate page with gems. The aquarium tests run frames and read the fish's positions, food,
 * oxygen and happiness.
 */
using UnityEngine;
using Xunit;

public class WikiTests : GameTest
{
    [Fact]
    public void PagesTurnInOrderWithPrevAndNextHiddenAtTheEnds()
    {
        // One frame is run before any text is read, so the first page is already set up.
        Start("scene Wiki", "frames 1");
        Assert.Equal("The Sea Dragon", TextOf("Title"));
        Assert.Equal("Chapter 1", TextOf("DayTitle"));
        // Active uses GameObject.Find, which finds only active objects. So on the first page both
        // the previous-page button and the AR button are absent.
        Assert.False(Active("PrevButton") || Active("ArButton"));
        Play("click NextButton");
        Assert.Equal("Sea Horses", TextOf("Title"));
        Assert.True(Active("PrevButton") && Active("ArButton"));
        // The page index counts from 0, so a single Next click from the first page gives 1.
        Assert.Equal(1, DataController.dataController.getWikiPageId());
        // A touch moving left with a horizontal delta of -20 acts as a swipe to the next page.
        // After Sea Horses, the swipe lands on the gate page, whose text asks for gems.
        Play("touch 0 moved 500 300 -20 0", "frames 1", "touch 0 moved 480 300 -20 0", "frames 1");
        Assert.Equal("Unlock the next chapter with gems.", TextOf("WikiText"));
        Play("frames 1", "touch 0 moved 500 300 -20 0", "frames 1", "frames 1", "touch 0 moved 500 300 -20 0", "frames 1");
        Assert.Equal("Puffers", TextOf("Title"));
        Assert.False(Active("NextButton"));
        // The page index is also kept in PlayerPrefs under WikiPage. Page 4 is the last page, and
        // there the Next button is hidden.
        Assert.Equal(4, PlayerPrefs.GetInt("WikiPage"));
        // A left swipe from the last page wraps round to the first page. A right swipe (positive
        // delta) from the first page wraps back to the last page.
        Play("frames 1", "touch 0 moved 500 300 -20 0", "frames 1");
        Assert.Equal("The Sea Dragon", TextOf("Title"));
        Play("frames 1", "touch 0 moved 500 300 20 0", "frames 1");
        Assert.Equal("Puffers", TextOf("Title"));
    }

    [Fact]
    public void AGatePageUnlocksWithGemsAndIsPassedOverOnceUnlocked()
    {
        // Two Next clicks reach the gate page, where the unlock button takes the place of Next.
        Start("scene Wiki", "frames 1", "click NextButton", "click NextButton");
        Assert.True(Active("UnlockButton"));
        Assert.False(Active("NextButton"));
        Assert.Equal("Unlock 5    ", TextOf("UnlockText"));
        // A new game has 0 gems, which is below the cost of 5, so the unlock button is not
        // interactable.
        Assert.False(Get<UnityEngine.UI.Button>("UnlockButton").interactable);
        // Six gems is one more than the cost, so the saved count afterwards is 6 - 5 = 1. The page
        // is left and re-entered before the click, so the button is checked again with the new
        // count.
        Data.playerData.gems = 6;
        Play("click PrevButton", "click NextButton", "click UnlockButton");
        Assert.Equal("Chapter 3", TextOf("DayTitle"));
        Assert.Equal(1, Saved.playerData.gems);
        // Once chapter 3 is unlocked, Next from Sea Horses goes straight to it instead of stopping
        // at the gate.
        Play("click PrevButton");
        Assert.Equal("Sea Horses", TextOf("Title"));
        Play("click NextButton");
        Assert.Equal("Chapter 3", TextOf("DayTitle"));
    }

    [Fact]
    public void TheButtonsLoadTheMenuAndOpenTheWebsite()
    {
        Start("scene Wiki", "frames 1", "click WebsiteButton");
        // The host records the address the website button opens in Engine.openedURL.
        Assert.Equal("http://www.project-site.example/", Engine.openedURL);
        Play("click BackButton", "frames 1");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void TheArButtonOpensTheArViewWhichInstallsTheVuforiaFactory()
    {
        // The AR button only shows from page 1 on, so Next comes first. Opening the AR scene sets
        // the factory instance that the GameTest constructor cleared to null.
        Start("scene Wiki", "frames 1", "click NextButton", "click ArButton", "frames 1");
        Assert.Equal("ArScene", Engine.sceneName);
        Assert.IsType<Vuforia.VuforiaBehaviourComponentFactory>(Vuforia.BehaviourComponentFactory.Instance);
    }
}

public class AquariumTests : GameTest
{
    [Fact]
    public void HungryFishSwimToTheNearestFoodAndFeedingRaisesHappiness()
    {
        // After 150 frames, each fish is at the flake nearer to it: Fish1 at FoodFlake2 and Fish2
        // at FoodFlake1.
        Start("scene Aquarium", "frames 150");
        Assert.True(Vector3.Distance(Position("Fish1"), Position("FoodFlake2")) < 0.5f);
        Assert.True(Vector3.Distance(Position("Fish2"), Position("FoodFlake1")) < 0.5f);
        // Adding 2 food brings Fish1 to about 3, and happiness rises to 0.8.
        Play("call Fish1 addFood 2");
        Assert.Equal(3, Get<HungerBehaviour>("Fish1")._food, 1);
        Assert.Equal(0.8f, Data.aquariumData.happiness, 4);
        // Adding 9 food stops at 5, and happiness reaches 0.9.
        Play("call Fish1 addFood 9");
        Assert.Equal(5, Get<HungerBehaviour>("Fish1")._food);
        Assert.Equal(0.9f, Data.aquariumData.happiness, 4);
    }

    [Fact]
    public void FishWanderInsideTheBoundsAndLoseHappinessWhileTheAquariumLacksOxygen()
    {
        Start("scene Aquarium");
        // With both flakes disabled, the fish have no food to swim to, so the test sees them
        // wander.
        GameObject.Find("FoodFlake1").SetActive(false);
        GameObject.Find("FoodFlake2").SetActive(false);
        Play("frames 900");
        AquariumBehaviour fish = Get<AquariumBehaviour>("Fish1");
        Assert.InRange(Position("Fish1").x, -2.5f, 2.5f);
        Assert.InRange(Position("Fish1").y, -1.5f, 1.5f);
        // After 900 frames without food, oxygen is below 20% and happiness has dropped below 1.
        Assert.True(fish.getOxygenPercentage() < 0.2f);
        Assert.True(fish.getHappiness() < 1);
        // Refilling the aquarium oxygen to 1 lets the fish's oxygen return to full within 1500
        // frames. Happiness then rises above the value read here.
        Data.aquariumData.oxygen = 1;
        float happiness = fish.getHappiness();
        Play("frames 1500");
        Assert.Equal(1, fish.getOxygenPercentage());
        Assert.True(fish.getHappiness() > happiness);
    }

    [Fact]
    public void BreathingDrainsRechargesAndRanksOxygen()
    {
        Start("scene Aquarium", "frames 1");
        BreatheBehaviour lungs = Get<BreatheBehaviour>("Fish1");
        // A consumption rate of 3 makes the drain show in 45 frames: oxygen reaches about 5.5 and
        // the priority is 5.
        lungs._oxygenConsumptionRate = 3;
        Play("frames 45");
        Assert.Equal(5.5f, lungs._oxygen, 1);
        Assert.Equal(5, lungs.getPriority());
        Play("frames 60");
        Assert.Equal(0.1f, lungs.getOxygenPercentage());
        // While charging, 30 frames bring oxygen back up to about 2.
        Play("call Fish1 setCharging true", "frames 30");
        Assert.Equal(2, lungs._oxygen, 1);
    }

    [Fact]
    public void TappingTheGiftGivesOneGemOnceAndRemovesIt()
    {
        // Two taps in a row give only one gem. The sprite hides and the sound plays at once, and
        // the object is gone 60 frames later.
        Start("scene Aquarium", "frames 1", "call GemGift onTap", "call GemGift onTap", "frames 1");
        Assert.Equal(1, Data.playerData.gems);
        Assert.Equal("1", TextOf("GemCounter"));
        Assert.False(Get<SpriteRenderer>("GemGift").enabled);
        Assert.True(Get<AudioSource>("GemGift").isPlaying);
        Play("frames 60");
        Assert.False(Active("GemGift"));
    }
}
