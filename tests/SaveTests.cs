using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void DataControllerWakesOnTheSaveFileAndSavesOnSceneChangeFocusLossAndQuit()
    {
        GameData game = new GameData();
        game.playerData.gems = 7;
        game.dragonData.level = 2;
        game.dragonData.lives = 1;
        File.WriteAllText(SavePath, JsonUtility.ToJson(game));
        Start();
        Assert.Equal(7, Data.playerData.gems);
        Assert.Equal(2, Data.dragonData.level);
        Assert.Equal(3, Data.dragonData.lives);

        Data.playerData.gems = 8;
        Play("focus off");
        Assert.Equal(8, Saved.playerData.gems);
        Data.playerData.gems = 9;
        Play("scene Aquarium");
        Assert.Equal(9, Saved.playerData.gems);
        Data.playerData.gems = 10;
        Engine.Quit();
        Assert.Equal(10, Saved.playerData.gems);
    }

    [Fact]
    public void ABrokenSaveFileGivesANewGame()
    {
        File.WriteAllText(SavePath, "{\"playerData\": {\"gems\": 5");
        Start();
        Assert.Equal(0, Data.playerData.gems);
        Assert.Equal(3, Data.dragonData.lives);
    }
}
