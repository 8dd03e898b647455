/*
 * Checks the game flow around the board: the loading scene, the tutorial masks, offline rewards
 * and the advert requests recorded by SDKManager. Tests start Main through Play. Away backdates
 * the saved leave time, and a following "focus on" command makes the game judge that absence.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class FlowTests
{
    const string Offline = "UI/Offline/Panel";

    /// <summary>
    /// Mask lists, comma-joined, which of mask1 to mask5 GameObject.Find can reach. Find skips
    /// inactive objects, so the result is "" when no mask shows.
    /// </summary>
    static string Mask => string.Join(",", Enumerable.Range(1, 5).Select(i => "mask" + i)
        .Where(name => GameObject.Find("UI/FirstPlay/FirstPlayPan/" + name) != null));

    /// <summary>
    /// Away saves the time that many seconds ago, as DateTime text, under the offline reward key.
    /// </summary>
    static void Away(int seconds) =>
        PlayerPrefs.SetString(ShopKey.offlineRewardKey, DateTime.Now.AddSeconds(-seconds).ToString());

    [Fact]
    public void LoadingLoadsMainAfterItsWaitTime()
    {
        Engine.Quit();
        SceneManager.LoadScene("Loading");
        // One frame starts the scene. Main has not replaced Loading at 0.9 seconds, but it has by
        // 1.1.
        Engine.Frame(Commands.FrameTime);
        Do("wait 0.9");
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Null(GameObject.Find("UI"));
        Do("wait 0.2");
        Assert.Null(GameObject.Find("Loading"));
        Assert.NotNull(GameObject.Find("UI/Shop/Knife Shop"));
    }

    [Fact]
    public void TutorialStepsThroughBuyMergeAndSellAndEndsOnMaskFive()
    {
        // A FirstPlayKey of 1 runs the tutorial. Start otherwise saves 2, which marks it done.
        Start(("FirstPlayKey", 1));
        Assert.Equal("mask1", Mask);
        Do("tap " + Pan + "Buy");
        Assert.Equal("mask2", Mask);
        Do("tap " + Pan + "Buy");
        Assert.Equal("mask3", Mask);
        Assert.True(Get<Animator>("UI/FirstPlay/FirstPlayPan/mask3").GetBool("move"));
        // The two level-1 knives bought during the tutorial merge after the 0.4-second effect. The
        // resulting level 2 is then sold to reach mask5.
        Do("drag " + Board + "Hole_item0/sy_item1 > " + Board + "Hole_item1/sy_item1", "wait 0.4");
        Assert.Equal("mask4", Mask);
        Do("drag " + Board + "Hole_item1/sy_item2 > " + Pan + "Sale");
        Assert.Equal("mask5", Mask);
        Do("tap UI/FirstPlay/FirstPlayPan/mask5");
        Assert.Null(GameObject.Find("UI/FirstPlay/FirstPlayPan"));
        // Finishing saves FirstPlayKey as 2, so the next load shows no mask.
        Assert.Equal(2, PlayerPrefs.GetInt("FirstPlayKey"));
        Load();
        Assert.Equal("", Mask);
    }

    [Fact]
    public void TimeAwayPaysTwentyPercentOfTheIncomeOnceOrTwiceByVideo()
    {
        Start(("Hole_ItemIndex0", 5));
        // 102 seconds holds 20 whole 5-second payouts of 64, which is 1280. Twenty percent of that
        // is 256.
        Away(102);
        Do("focus on");
        Assert.Equal("256", Get<Text>(Offline + "/Reward").text);
        Do("tap " + Offline + "/Collect");
        Assert.Equal(2400 + 256, Coins);
        Assert.Null(GameObject.Find(Offline));
        // A focus with no new absence shows no panel, since collecting consumed the reward.
        Do("focus on");
        Assert.Null(GameObject.Find(Offline));
        Away(102);
        // Collect x2 pays 512, bringing the total to three rewards of 256.
        Do("focus on", "tap " + Offline + "/Collect x2");
        Assert.Equal(2400 + 256 * 3, Coins);

        Start(("Hole_ItemIndex0", 12));
        Away(86400);
        Do("focus on", "tap " + Offline + "/Collect");
        // A level-12 knife pays 8192 per payout, and a day holds 17280 payouts. One fifth of that
        // is paid.
        Assert.Equal(2400 + 17280 * 8192 / 5, Coins);

        Start(("FirstPlayKey", 1), ("Hole_ItemIndex0", 5));
        Away(102);
        Do("focus on");
        // A player still in the tutorial gets no offline panel.
        Assert.Null(GameObject.Find(Offline));
    }

    [Fact]
    public void AdvertsAreAskedAtTheirLifecyclePointsAndTheBannerFollowsTheShop()
    {
        Start();
        var sdk = SDKManager.GetInstance().requests;
        sdk.Clear();
        const string feed = "AdShowRequest_Unity(2, 0, \"\")";
        // The feed advert is asked for every 30 seconds: not by 29.8 plus a frame, once by 30.1,
        // and twice by 60.1.
        Do("wait 29.8");
        Assert.DoesNotContain(feed, sdk);
        Do("wait 0.3");
        Assert.Single(sdk, feed);
        Do("wait 30");
        Assert.Equal(2, sdk.Count(r => r == feed));
        Do("tap " + Pan + "Open Store");
        Assert.Equal("AdShowRequest_Unity(2, 1, \"\")", sdk.Last());
        Do("tap UI/Shop/Knife Shop/Store/Close", "tap " + Pan + "Close");
        Assert.Equal("BannerController(True)", sdk.Last());
        Do("tap UI/Shop/Open Shop");
        Assert.Equal("BannerController(False)", sdk.Last());

        // The component is added to an inactive object so its fields are set before Unity first
        // enables it. Each life type except UPDATE must then ask exactly once in the
        // enable-disable-destroy cycle.
        foreach (LifeType type in Enum.GetValues(typeof(LifeType)))
        {
            if (type == LifeType.UPDATE) continue;
            var go = new GameObject("Ad");
            go.SetActive(false);
            var ad = go.AddComponent<LifeShowAD>();
            ad.m_type = type;
            ad.m_ADIndex = 2;
            ad.m_ADTime = 30;
            sdk.Clear();
            go.SetActive(true);
            Engine.Frame(Commands.FrameTime);
            go.SetActive(false);
            UnityEngine.Object.DestroyImmediate(go);
            Assert.Equal(new[] { "AdShowRequest_Unity(2, 2, \"\")" }, sdk);
        }
    }
}
