/*
 * Follows gold through saved data as the scene changes: a shop purchase carried into a level and
 * back to the menu, and a kill made during a level and kept after a win. Each test seeds its gold
 * in Play.Load's callback, because Load clears saved data first.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Gold carried between the menu and the battle.
/// </summary>
public class GoldTests
{
    [Fact]
    public void GoldSpentInTheShopStaysSpentAfterANormalLevel()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetInt("Gold", 50));
        Game.Click("ShopButton");
        Game.Click("Talent0");
        Game.Click("Upgrade");
        Game.Click("ReturnButton");
        Game.Click("Level1");
        Play.Reach("Scence1");
        // The talent's price of 20 comes off: 50 - 20 = 30.
        Assert.Equal("30", Play.Text("Gold"));
        Game.Click("PauseButton");
        Game.Click("ReturnButton");
        Play.Reach("Scence0");
        Assert.Equal("30", Play.Text("Gold"));
    }

    [Fact]
    public void GoldWonInANormalLevelIsKeptAfterTheWin()
    {
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("Gold", 10);
            PlayerPrefs.SetInt("level", 1);
        });
        // One kill of an easy enemy adds 1 gold, so the menu later shows 10 + 1 = 11.
        pool.instance.Get("EasyEnemy", new Vector3(3f, -4f, -1f), Quaternion.identity).GetComponent<EnemyControl>().Damage(0, 5);
        Assert.True(Play.Until(() => Play.Shown("SettlePanel(Clone)"), 40f));
        Game.Click("ReturnButton");
        Play.Reach("Scence0");
        Assert.Equal("11", Play.Text("Gold"));
    }
}
