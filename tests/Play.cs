using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scenes and the engine's loop are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Main scene as example/ builds it, on a new player's PlayerPrefs unless told to keep
/// them, and plays it with example/'s commands.
/// </summary>
public static class Play
{
    public const string Pan = "UI/Shop/Knife Shop/ShopPan/";
    public const string Board = Pan + "Board/";

    static Play() => Game.Setup();

    public static void Start(bool keepPrefs = false)
    {
        Engine.Quit();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Main");
        Engine.Frame(Commands.FrameTime);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Do(line);
    }

    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static int Coins => Singleton<Wallet>.Instance.Money;
}
