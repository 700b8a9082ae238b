using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world: its own save folder, no preferences, no singletons, and
/// drives the example's scenes with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.dataPath = Directory.CreateTempSubdirectory("dragon-test").FullName;
        DataController.dataController = null;
        GameData.currentGame = new GameData();
        Vuforia.BehaviourComponentFactory.Instance = null;
    }

    public void Dispose() { Directory.Delete(Engine.dataPath, true); }

    protected static string SavePath => Path.Combine(Engine.dataPath, "savedGame.ad");

    protected static GameData Saved => JsonUtility.FromJson<GameData>(File.ReadAllText(SavePath));

    /// <summary>Writes a save file of a new game with the given changes, as an earlier run left it.</summary>
    protected static void SaveGame(Action<GameData> change)
    {
        GameData game = new GameData();
        change(game);
        File.WriteAllText(SavePath, JsonUtility.ToJson(game));
    }

    protected static GameData Data => DataController.dataController.userData;

    /// <summary>Starts the game at the Menu, then runs the commands.</summary>
    protected void Start(params string[] commands)
    {
        Program.Start();
        Play(commands);
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Execute(command, output));
        Assert.Equal("", output.ToString());
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>Moves an object, as the physics the host lacks would.</summary>
    protected static void Place(string name, float x, float y) { GameObject.Find(name).transform.position = new Vector3(x, y, name == "Dragon" ? 0.5f : 0); }

    protected static Animator AnimatorOf(string name) => GameObject.Find(name).GetComponentInChildren<Animator>();

    protected static DragonController Dragon => Get<DragonController>("Dragon");

    /// <summary>The name of an answer button whose text (or child text) is, or is not, the given one.</summary>
    protected static string AnswerWith(string prefix, string text) => prefix + "ABCD".First(c => AnswerText(prefix + c) == text);

    protected static string AnswerOtherThan(string prefix, string text) => prefix + "ABCD".First(c => AnswerText(prefix + c) != text);

    static string AnswerText(string name) => GameObject.Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text;

    protected static string TextOf(string name) => Get<UnityEngine.UI.Text>(name).text;
}
