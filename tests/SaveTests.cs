/*
 * Tests of the saved game and of progress. They cover loading the save file at start; writing it
 * on focus loss, scene change and quit; recovering from a broken file; what completing levels and
 * finishing the game change; and which music plays. The live data is read through DataController
 * and the file through Saved, so a check on Saved shows that a write happened.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void DataControllerWakesOnTheSaveFileAndSavesOnSceneChangeFocusLossAndQuit()
    {
        // A save with 1 life loads with 3 lives, while gems and level are kept as saved.
        SaveGame(game =>
        {
            game.playerData.gems = 7;
            game.dragonData.level = 2;
            game.dragonData.lives = 1;
        });
        Start();
        Assert.Equal(7, Data.playerData.gems);
        Assert.Equal(2, Data.dragonData.level);
        Assert.Equal(3, Data.dragonData.lives);

        // Each change must appear in the file after the next trigger. Focus loss, a scene change
        // in either direction and Engine.Quit each write the file.
        Data.playerData.gems = 8;
        Play("focus off");
        Assert.Equal(8, Saved.playerData.gems);
        Data.playerData.gems = 9;
        Play("scene Aquarium");
        Assert.Equal(9, Saved.playerData.gems);
        Data.playerData.gems = 10;
        Play("scene Menu");
        Assert.Equal(10, Saved.playerData.gems);
        Data.playerData.gems = 11;
        Engine.Quit();
        Assert.Equal(11, Saved.playerData.gems);
    }

    [Fact]
    public void ABrokenSaveFileGivesANewGame()
    {
        // The JSON is cut off, so the game starts as a new one: 0 gems and 3 lives.
        File.WriteAllText(SavePath, "{\"playerData\": {\"gems\": 5");
        Start();
        Assert.Equal(0, Data.playerData.gems);
        Assert.Equal(3, Data.dragonData.lives);
    }
}

public class ProgressTests : GameTest
{
    [Fact]
    public void StringsGiveTheEnglishTextOrAnErrorMark()
    {
        Start();
        Assert.Equal("Encyclopedia", DataController.dataController.getStringAsset("wiki"));
        // An unknown key comes back as STR_ERROR: followed by the key.
        Assert.Equal("STR_ERROR: nope", DataController.dataController.getStringAsset("nope"));
    }

    [Fact]
    public void CompletingALevelStoresItAgesTheDragonCutsTheAquariumAndSaves()
    {
        // Completing level 2 from a new game gives age 20, max speed 0.9 and no abilities.
        // Aquarium happiness falls to 0.42 and oxygen to 0.025, all in the saved file.
        Start("call DataController completeLevel 2");
        GameData saved = Saved;
        Assert.Equal(2, saved.dragonData.level);
        Assert.Equal(20, saved.dragonData.age);
        Assert.Equal(0.9f, saved.dragonData.maxSpeed);
        Assert.False(saved.dragonData.ablt_light || saved.dragonData.ablt_dash);
        Assert.Equal(0.42f, saved.aquariumData.happiness, 4);
        Assert.Equal(0.025f, saved.aquariumData.oxygen, 4);
    }

    [Fact]
    public void Level3UnlocksLightAndLevel4Dash()
    {
        // Level 3 gives light and a max speed of 0.6. Level 4 adds dash and age 40, and the test
        // reads both from the save file.
        Start("call DataController completeLevel 3");
        Assert.True(Data.dragonData.ablt_light);
        Assert.False(Data.dragonData.ablt_dash);
        Assert.Equal(0.6f, Data.dragonData.maxSpeed);
        Play("call DataController completeLevel 4");
        Assert.True(Saved.dragonData.ablt_dash);
        Assert.Equal(40, Saved.dragonData.age);
    }

    [Fact]
    public void FinishingTheGameStartsANewOneKeepingWikiUnlocks0To24()
    {
        Start();
        Data.playerData.gems = 9;
        Data.dragonData.level = 5;
        PlayerPrefs.SetInt("unlockedWiki_24", 1);
        PlayerPrefs.SetInt("unlockedWiki_25", 1);
        PlayerPrefs.SetInt("FirstHit", 1);
        // finishGame resets gems and level, keeps wiki unlock 24 but clears 25 and FirstHit, and
        // stores English as the language.
        Play("call DataController finishGame");
        Assert.Equal(0, Saved.playerData.gems);
        Assert.Equal(0, Saved.dragonData.level);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedWiki_24"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockedWiki_25"));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstHit"));
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
    }

    /// <summary>
    /// Lists the playing sources in a fixed order, each name followed by a space except end, so the
    /// result can be compared as one string.
    /// </summary>
    static string Music()
    {
        DataController d = DataController.dataController;
        return (d.hubMusic.isPlaying ? "hub " : "") + (d.jingle.isPlaying ? "jingle " : "") + (d.adventureMusic.isPlaying ? "adventure " : "") + (d.endMusic.isPlaying ? "end" : "");
    }

    [Fact]
    public void MusicFollowsTheSceneGroupAndTheFocus()
    {
        Start();
        // Menu and Wiki play hub music with the jingle. Level1 plays adventure music, which stops
        // on focus loss and comes back on focus. ArScene plays hub music alone, End plays
        // adventure music, and playEndMusic plays only the end theme.
        Assert.Equal("hub jingle ", Music());
        Play("scene Wiki");
        Assert.Equal("hub jingle ", Music());
        Play("scene Level1");
        Assert.Equal("adventure ", Music());
        Play("focus off");
        Assert.Equal("", Music());
        Play("focus on");
        Assert.Equal("adventure ", Music());
        Play("scene ArScene");
        Assert.Equal("hub ", Music());
        Play("scene End");
        Assert.Equal("adventure ", Music());
        Play("call DataController playEndMusic");
        Assert.Equal("end", Music());
    }
}
