/*
 * Drives the Main scene through the shared Play helpers to check the knife board's buying,
 * merging, swapping, selling, income and saving. Each test calls Start for a fresh scene with only
 * the given saved values, then acts through Do commands. Level reads both the slot's knife and its
 * saved value, so each check covers the board and the save together. Prices follow the assertions:
 * a level-L knife costs 1200·2^(L−1), so level 3 costs 4800.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class BoardTests
{
    [Fact]
    public void BuyButtonPutsALevelOneKnifeInTheFirstSlot()
    {
        // With no saved money the player starts with 2400 coins, and a level-1 knife costs 1200.
        Start();
        Do("tap " + Pan + "Buy");
        Assert.NotNull(GameObject.Find(Board + "Hole_item0/sy_item1"));
        Assert.Equal(2400 - 1200, Coins);
    }

    [Fact]
    public void BuyButtonBuysThreeLevelsBelowTheMaxIntoTheFirstFreeSlot()
    {
        // With the max at 6 the Buy button offers level 3, three below the max, for 1200·2² =
        // 4800. Slot 0 is taken, so the knife lands in slot 1.
        Start((ShopKey.CurMaxLevelKey, 6), ("Hole_ItemIndex0", 1), ("MoneyKey", 10000));
        Assert.Equal("4.80k", Get<Text>(Pan + "Buy/Text").text);
        Assert.Equal("knife 3 icon", Get<Image>(Pan + "Buy/Icon").sprite.name);
        Do("tap " + Pan + "Buy");
        Assert.Equal(3, Level(1));
        Assert.Equal(10000 - 4800, Coins);
    }

    [Fact]
    public void BuyButtonRefusesWhenCoinsAreShortOrTheBoardIsFull()
    {
        Start(("MoneyKey", 1000));
        Do("tap " + Pan + "Buy");
        Assert.Equal("金币不足", Tip);
        Assert.Equal(0, Level(0));
        // The tip hides again within three seconds.
        Do("wait 3");
        Assert.Null(Tip);

        // FullBoard fills slots 0 to 11, and coins stay at 2400 because nothing was bought.
        Start(FullBoard(1));
        Do("tap " + Pan + "Buy");
        Assert.Equal("没有多余空位", Tip);
        Assert.Equal(2400, Coins);
    }

    [Fact]
    public void EqualKnivesMergeAfterTheEffectAndANewMaxBecomesTheSkin()
    {
        Start((ShopKey.CurMaxLevelKey, 4), ("Hole_ItemIndex0", 4), ("Hole_ItemIndex1", 4));
        // The merge effect object lives under the pan, and the level-5 knife appears only once it
        // is gone, within 0.4 seconds.
        Do("drag " + Board + "Hole_item0/sy_item4 > " + Board + "Hole_item1/sy_item4");
        Assert.NotNull(GameObject.Find(Pan + "SyntheticKnifeAni(Clone)"));
        Assert.Null(GameObject.Find(Board + "Hole_item1/sy_item5"));
        Do("wait 0.4");
        Assert.Null(GameObject.Find(Pan + "SyntheticKnifeAni(Clone)"));
        Assert.Equal(0, Level(0));
        Assert.Equal(5, Level(1));
        // Reaching a new max of 5 also selects it. The Buy button drops to level 2, priced 2400
        // and shown as "2.40k".
        Assert.Equal(5, ShopDataManager.GetInstance().CurMaxLevel);
        Assert.Equal(5, ShopDataManager.GetInstance().CurSelect);
        Assert.Equal("knife 5 icon", Get<Image>("UI/Player/Knife").sprite.name);
        Assert.Equal("2.40k", Get<Text>(Pan + "Buy/Text").text);
    }

    [Fact]
    public void DifferentKnivesSwapAKnifeMovesToAnEmptySlotAndOneDroppedOnNothingGoesBack()
    {
        Start(("Hole_ItemIndex0", 1), ("Hole_ItemIndex1", 2));
        Do("drag " + Board + "Hole_item0/sy_item1 > " + Board + "Hole_item1/sy_item2");
        Assert.Equal((2, 1), (Level(0), Level(1)));
        // Dropping onto a slot that holds no knife moves the knife there, and an empty drop target
        // sends it back.
        Do("drag " + Board + "Hole_item0/sy_item2 > " + Board + "Hole_item1");
        Assert.Equal((1, 2), (Level(0), Level(1)));
        Do("drag " + Board + "Hole_item1/sy_item2 > " + Board + "Hole_item5");
        Assert.Equal((0, 2), (Level(1), Level(5)));
        Do("drag " + Board + "Hole_item5/sy_item2 > ");
        Assert.Equal(2, Level(5));
    }

    [Fact]
    public void AKnifeDroppedOnSaleSellsForEightyPercentAndFreesItsSlot()
    {
        Start(("Hole_ItemIndex3", 2));
        Do("drag " + Board + "Hole_item3/sy_item2 > " + Pan + "Sale");
        // A level-2 knife is worth 2400, so it sells for 80% of that, 1920.
        Assert.Equal(2400 + 1920, Coins);
        Assert.Equal(0, Level(3));
    }

    [Fact]
    public void EachKnifePaysEveryFiveSecondsWithARisingPopup()
    {
        Start(("Hole_ItemIndex0", 5), ("Hole_ItemIndex1", 1));
        Do("wait 0.1");
        // A level-L knife pays 4·2^(L−1) every 5 seconds. Here that is 64 + 4 = 68, or 13.6 a
        // second, shown cut down to "13/s".
        Assert.Equal("13/s", Get<Text>(Pan + "Income").text);
        // Nothing is paid at 4.9 seconds, and both knives have paid by 5.2.
        Do("wait 4.8");
        Assert.Equal(2400, Coins);
        Do("wait 0.3");
        Assert.Equal(2400 + 64 + 4, Coins);
        var popup = GameObject.Find(Board + "Hole_item0/sy_item5/sy_item_Coinadd(Clone)");
        Assert.Equal("64", popup.GetComponent<Text>().text);
        Assert.True(popup.transform.localPosition.y > 0);
        Do("wait 1");
        // Unity's bool conversion is false for a destroyed object, so the popup is gone within a
        // second.
        Assert.False(popup);
    }

    [Fact]
    public void TheBoardCoinsAndMaxLevelAreFoundAgainOnTheNextStart()
    {
        var file = Path.GetTempFileName();
        PlayerPrefs.Open(file);
        Start((ShopKey.CurMaxLevelKey, 7), ("Hole_ItemIndex2", 3), ("MoneyKey", 20000));
        // Buying at max 7 puts a level-4 knife in slot 0 for 9600. Quit must save before the file
        // is opened again.
        Do("tap " + Pan + "Buy", "quit");
        PlayerPrefs.Open(file);
        Load();
        Assert.Equal((4, 3), (Level(0), Level(2)));
        Assert.Equal(20000 - 9600, Coins);
        Assert.Equal(7, ShopDataManager.GetInstance().CurMaxLevel);
        PlayerPrefs.Open(null);
        File.Delete(file);
    }

    [Fact]
    public void TestAddCoinsAddsFiveThousand()
    {
        Start();
        // The Add Coins button adds 5000.
        Do("tap " + Pan + "Add Coins");
        Assert.Equal(2400 + 5000, Coins);
    }
}
