using UnityEngine;
using Xunit;

public class BoardTests
{
    [Fact]
    public void BuyButtonPutsALevelOneKnifeInTheFirstSlot()
    {
        Play.Start();
        Play.Do("tap " + Play.Pan + "Buy");
        Assert.NotNull(GameObject.Find(Play.Board + "Hole_item0/sy_item1"));
        Assert.Equal(2400 - 1200, Play.Coins);
    }
}
