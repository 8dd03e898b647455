using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scenes and the engine's loop are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Main scene as example/ builds it and plays it with example/'s commands.
/// </summary>
public static class Play
{
    public const string Pan = "UI/Shop/Knife Shop/ShopPan/";
    public const string Board = Pan + "Board/";
    public const string Store = "UI/Shop/Knife Shop/Store/Rows/";
    public const string Skins = "UI/Shop/Knife Shop/Skins/";

    static Play() => Game.Setup();

    /// <summary>A player who has done the tutorial, with these saved values and no others.</summary>
    public static void Start(params (string key, int value)[] saved)
    {
        Engine.Quit();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("FirstPlayKey", 2);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Load();
    }

    /// <summary>Ends the scene and loads Main again, keeping PlayerPrefs: the next start.</summary>
    public static void Load()
    {
        Engine.Quit();
        SceneManager.LoadScene("Main");
        Engine.Frame(Commands.FrameTime);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Do(line);
    }

    public static (string, int)[] FullBoard(int level) => Enumerable.Range(0, 12).Select(i => ("Hole_ItemIndex" + i, level)).ToArray();

    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static int Coins => Singleton<Wallet>.Instance.Money;

    /// <summary>The message on the TIP panel, or null while it is hidden.</summary>
    public static string Tip => GameObject.Find("UI/TIP/Panel/Message")?.GetComponent<Text>().text;

    /// <summary>The level of the knife in a slot, 0 when empty; the saved value must agree.</summary>
    public static int Level(int slot)
    {
        var knife = GameObject.Find(Board + "Hole_item" + slot).GetComponentInChildren<Sythetic_Item>();
        var level = knife == null ? 0 : knife.m_Index;
        Assert.Equal(level, PlayerPrefs.GetInt("Hole_ItemIndex" + slot));
        return level;
    }
}
