/*
 * Checks the knife store rows, the skin panel and the CoinTxT number formatting against the Main
 * scene started through Play. The store and skins are opened by tapping pan buttons after Start,
 * so they read the saved max level at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class StoreTests
{
    /// <summary>
    /// Returns the SaleItem on the store row named for that level.
    /// </summary>
    static SaleItem Row(int level) => Get<SaleItem>(Store + "Item " + level);

    /// <summary>
    /// A pure black tint, whatever the alpha, marks a locked, hidden icon.
    /// </summary>
    static bool Black(Image image) => image.color.r == 0 && image.color.g == 0 && image.color.b == 0;

    [Fact]
    public void RowsOfferCoinVideoOrNothingByMaxLevel()
    {
        // At max 2, row 1 can be bought for coins, but row 2, the max itself, cannot. Rows above
        // the max are blacked out.
        Start((ShopKey.CurMaxLevelKey, 2));
        Do("tap " + Pan + "Open Store");
        Assert.True(Row(1).coinBuy.interactable);
        Assert.False(Row(2).coinBuy.interactable);
        Assert.False(Black(Row(2).image));
        Assert.True(Black(Row(3).image));
        Assert.False(Row(2).videoBuy.gameObject.activeSelf);

        Start((ShopKey.CurMaxLevelKey, 10));
        Do("tap " + Pan + "Open Store");
        // At max 10, rows up to 7 sell for coins and row 8 only by video. Row 9 sells neither way,
        // and row 11 is blacked out.
        Assert.True(Row(7).coinBuy.interactable);
        Assert.True(Row(8).videoBuy.gameObject.activeSelf);
        Assert.False(Row(8).coinBuy.gameObject.activeSelf);
        Assert.False(Row(9).coinBuy.interactable);
        Assert.False(Black(Row(10).image));
        Assert.True(Black(Row(11).image));
    }

    [Fact]
    public void CoinAndVideoBuysPlaceKnivesAndAFullBoardSaysSo()
    {
        Start((ShopKey.CurMaxLevelKey, 10), ("Hole_ItemIndex11", 1), ("MoneyKey", 5000));
        // Slot 11 is taken, so the bought knife goes to slot 0.
        Do("tap " + Pan + "Open Store", "tap " + Store + "Item 2/Coin Buy");
        Assert.Equal(2, Level(0));
        Assert.Equal(5000 - 2400, Coins);
        var sdk = SDKManager.GetInstance().requests;
        sdk.Clear();
        // The video buy costs no coins and places level 8 in the next free slot, slot 1. It makes
        // exactly one reward video request.
        Do("tap " + Store + "Item 8/Video Buy");
        Assert.Equal(8, Level(1));
        Assert.Equal(5000 - 2400, Coins);
        Assert.Null(Tip);
        Assert.Equal(new[] { "ShowRewardVideo(\"3\")" }, sdk);

        Start(FullBoard(1));
        // The max is saved after Start, so the store reads 10 when it opens.
        PlayerPrefs.SetInt(ShopKey.CurMaxLevelKey, 10);
        sdk.Clear();
        Do("tap " + Pan + "Open Store", "tap " + Store + "Item 8/Video Buy");
        Assert.Equal("没有多余空位", Tip);
        // With no free slot the video is never requested.
        Assert.DoesNotContain("ShowRewardVideo(\"3\")", sdk);
    }

    [Fact]
    public void SkinPanelLocksAboveTheMaxAndSelectShowsTheSkin()
    {
        Start((ShopKey.CurMaxLevelKey, 3));
        Do("tap " + Pan + "Open Skins");
        // The panel starts at level 1, where no Last button is shown.
        Assert.Null(GameObject.Find(Skins + "Last"));
        Do("tap " + Skins + "Next", "tap " + Skins + "Next", "tap " + Skins + "Next");
        Assert.Equal("Lv 4 网球拍", Get<Text>(Skins + "State").text);
        Assert.False(Get<Button>(Skins + "Select").interactable);
        Assert.Equal("未解锁", Get<Text>(Skins + "Select/Text").text);
        Assert.True(Black(Get<Image>(Skins + "Icon")));
        // Selecting level 3 updates the player's knife and the shop's knife icon and name.
        Do("tap " + Skins + "Last", "tap " + Skins + "Select");
        Assert.Equal(3, ShopDataManager.GetInstance().CurSelect);
        Assert.Equal("已选择", Get<Text>(Skins + "Select/Text").text);
        Assert.Equal("knife 3 icon", Get<Image>("UI/Player/Knife").sprite.name);
        Assert.Equal("knife 3 icon", Get<Image>("UI/Shop/Knife Shop/knifeBack/Icon").sprite.name);
        Assert.Equal("Lv 3 猪肉刀", Get<Text>("UI/Shop/Knife Shop/knifeBack/Name").text);
    }

    [Fact]
    public void CoinTxTShowsTwoUncutDigitsAndAUnit()
    {
        // Values below 1000 show whole. Above that, each factor of 1000 adds a unit in the order
        // k, m, b, M, G, with two decimals cut rather than rounded. For example, 1239999 shows
        // "1.23m", not "1.24m".
        var text = new GameObject("Coins").AddComponent<Text>();
        string Shown(long value)
        {
            ShopDataManager.CoinTxT(value, text);
            return text.text;
        }
        Assert.Equal("999", Shown(999));
        Assert.Equal("12.34k", Shown(12345));
        Assert.Equal("1.23m", Shown(1239999));
        Assert.Equal("123.45b", Shown(123456789012));
        Assert.Equal("1.23M", Shown(1234567890123));
        Assert.Equal("1.23G", Shown(1234567890123456));
    }
}
