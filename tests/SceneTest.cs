using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on a new save folder with the stand-ins reset, builds its scene through the
/// start's own scene code, and reads what the device played or opened from the console.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter console = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Application.platform = RuntimePlatform.Android;
        Social.signInFails = false;
        Social.progress.Clear();
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Store.bought = false;
        Console.SetOut(console);
    }

    protected static GameData gd => GameData.Instance;
    protected string Shown => console.ToString();

    /// <summary>Saves a value as an earlier run would have left it.</summary>
    protected static void Saved(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    protected static void Open(Action scene)
    {
        scene();
        Host.Run(0.1f);
    }

    /// <summary>Starts the scene again as a new run would, reading only what was written to the save file.</summary>
    protected static void Restart(Action scene)
    {
        string moved = Application.persistentDataPath + "-restarted";
        Directory.Move(Application.persistentDataPath, moved);
        Application.persistentDataPath = moved;
        Open(scene);
    }

    protected static void Click(string handler, float seconds = 0.1f)
    {
        Scenes.Click(handler);
        Host.Run(seconds);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static bool OnScreen(string name) => GameObject.Find(name).transform.position.x > -1000f;

    public void Dispose()
    {
        Console.SetOut(stdout);
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }
}
