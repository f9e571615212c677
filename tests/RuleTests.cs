/*
 * Checks the rules the jobs rest on one at a time, mostly by setting state directly and then
 * reading labels, saved data and object fields. The state set includes saved values, calls on the
 * game manager, enemies taken from the pool and events sent through the hub. Each test starts from
 * Play.Load, so the saved values go in its callback. Some tests turn off the spawner or pin
 * enemies in place so that only the objects under test act.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the panel stack, level progress, enemies, the pool, the
/// endless wave and the turrets' talents.
/// </summary>
public class RuleTests
{
    [Fact]
    public void PanelStackPausesTheTopResumesBelowAndReusesPanels()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetString("tf1", "100000000"));
        NmodelPanel levels = Play.Find<NmodelPanel>("NmodelPanel(Clone)");
        Game.Click("EmodelButton");
        // One talent bought on the first page shows as lv.1.
        Assert.Equal("lv.1", Play.Text("casterLevel"));
        Game.Click("HelpButton");
        HelpPanel help = Play.Find<HelpPanel>("HelpPanel(Clone)");
        Assert.True(Play.Shown("EmodelPanel(Clone)"));

        // Popping the help exits it and resumes the endless panel, which reads the talents again.
        PlayerPrefs.SetString("tf1", "110000000");
        Game.Click("ContinueButton");
        Assert.False(help.gameObject.activeSelf);
        // The talent string is changed while help is on top, and the label only changes once help
        // is popped and the endless panel resumes.
        Assert.Equal("lv.2", Play.Text("casterLevel"));

        Game.Click("HelpButton");
        Assert.Same(help, Play.Find<HelpPanel>("HelpPanel(Clone)"));
        Game.Click("ContinueButton");
        Game.Click("NmodelButton");
        // Opening a panel again reuses the instance already made instead of creating a new one.
        Assert.Same(levels, Play.Find<NmodelPanel>("NmodelPanel(Clone)"));
    }

    /// <summary>
    /// Each row gives the level won, the saved values for levels 1 to 3 before the win, and the
    /// values expected after it. In row 1, winning level 1 from (1, 0, 0) gives (2, 1, 0). In row
    /// 2, replaying level 1 leaves level2 at 2 instead of lowering it to 1.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 0, 0, 2, 1, 0)]
    [InlineData(1, 2, 2, 1, 2, 2, 1)]
    [InlineData(2, 2, 1, 0, 2, 2, 1)]
    [InlineData(3, 2, 2, 1, 2, 2, 2)]
    public void WinMarksTheLevelClearedAndOpensTheNext(int level, int l1, int l2, int l3, int n1, int n2, int n3)
    {
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("level", level);
            PlayerPrefs.SetInt("level1", l1);
            PlayerPrefs.SetInt("level2", l2);
            PlayerPrefs.SetInt("level3", l3);
        });
        // Opens the settle panel directly, with no need to play the level through.
        GameManager.instance.SetSettle();
        Game.Click("ReturnButton");
        Assert.Equal(new[] { n1, n2, n3 }, new[] { PlayerPrefs.GetInt("level1"), PlayerPrefs.GetInt("level2"), PlayerPrefs.GetInt("level3") });
    }

    [Fact]
    public void HardEnemiesTakeATapAndGrowAndEnemiesAtTheCastleHurtItAndGoBack()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 1));
        // Turning the spawner off leaves only the enemies the test places.
        GameManager.instance.Spwan.SetActive(false);
        PlayerControl castle = Play.Find<PlayerControl>("Castle");
        EnemyControl hard = pool.instance.Get("HardEnemy", new Vector3(2f, -3f, -1f), Quaternion.identity).GetComponent<EnemyControl>();
        Engine.Frame(Game.FrameTime);
        Vector3 p = hard.transform.position;
        Game.Do($"tap {p.x} {p.y}");
        // One tap takes 0.2 from the hard enemy's Hp and does not catch it.
        Assert.Equal(2.8f, hard.Hp, 3);
        Assert.False(hard.IsCatch);

        // Hit and left alive, a hard enemy still reaches the castle, hurts it by 3 and goes back
        // at full Hp; another enemy hurts it by 1.
        Assert.True(Play.Until(() => !hard.gameObject.activeSelf, 12f));
        Assert.Equal(3f, hard.Hp);
        // The hard enemy reaching the castle cost it 3: 30 - 3 = 27.
        Assert.Equal(27, castle.hp);
        // Later the hard enemy's MaxHp grows to 5.
        Assert.True(Play.Until(() => hard.MaxHp == 5f, 12f));
        EnemyControl easy = pool.instance.Get("EasyEnemy", new Vector3(-5f, -4f, -1f), Quaternion.identity).GetComponent<EnemyControl>();
        easy.Hp = 0.5f;
        Assert.True(Play.Until(() => !easy.gameObject.activeSelf, 2f));
        Assert.Equal(1f, easy.Hp);
        // An easy enemy costs the castle 1, and it goes back with its Hp set to 1.
        Assert.Equal(26, castle.hp);
    }

    [Fact]
    public void PoolReusesParkedObjectsByPrefabName()
    {
        Play.Load("Scence1");
        GameObject first = pool.instance.Get("EasyEnemy", new Vector3(5f, -4f, -1f), Quaternion.identity);
        Assert.Equal("EasyEnemy(Clone)", first.name);
        pool.instance.Return(first);
        Assert.False(first.activeSelf);
        GameObject again = pool.instance.Get("EasyEnemy", new Vector3(2f, -4f, -1f), Quaternion.identity);
        Assert.Same(first, again);
        Assert.True(again.activeSelf);
        // The reused object is active again at the position asked for.
        Assert.Equal(2f, again.transform.position.x);
        // A different prefab name never hands back the parked easy enemy.
        Assert.NotSame(first, pool.instance.Get("NormalEnemy", new Vector3(5f, -4f, -1f), Quaternion.identity));
    }

    [Fact]
    public void EndlessWaveHealsAndPaysTheBonusAtFullHealth()
    {
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("Endless", 1);
            PlayerPrefs.SetString("tf1", "000101000");
        });
        RoleEventManagerText.GlobalSingleton().NotifyEvent(0, 3);
        RoleEventManagerText.GlobalSingleton().NotifyEvent(5, 1);
        // After 3 damage and one wave the Hp label reads 29, and no bonus is paid because Hp is
        // not full.
        Assert.Equal("29", Play.Text("Hp"));
        Assert.Equal("0", Play.Text("Gold"));
        RoleEventManagerText.GlobalSingleton().NotifyEvent(5, 1);
        Assert.Equal("30", Play.Text("Hp"));
        Assert.Equal("5", Play.Text("LevelLabel"));
        // The second wave brings Hp to 30 and pays 50 gold, and the wave goes from the endless
        // start of 3 to 5.
        Assert.Equal("50", Play.Text("Gold"));
    }

    [Fact]
    public void DefeatWinsWhenTheLastEnemyOfABreakTakesTheLastHp()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("Endless", 1));
        // Sets the manager's state to false and runs a frame before the castle is brought to 1 Hp.
        GameManager.instance.stateUpdate(false);
        Engine.Frame(Game.FrameTime);
        Play.Find<PlayerControl>("Castle").hp = 1;
        pool.instance.Get("EasyEnemy", new Vector3(-6.5f, -4f, -1f), Quaternion.identity);
        Game.Wait(0.1f);
        // The easy enemy placed at the castle takes its last Hp, and that ends the game in defeat.
        Assert.True(Play.Shown("DeathPanel(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("maxLevel"));
    }

    [Fact]
    public void TurretTalentsDoubleTheShotKillTitansAndGuideTheStone()
    {
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("Endless", 1);
            PlayerPrefs.SetString("tf3", "000010100");
        });
        EnemyControl hard = Enemy("HardEnemy", 1f);
        Assert.True(Play.Until(() => hard.Hp < 0f, 2f));
        // Double shots leave the hard enemy at exactly -2.
        Assert.Equal(-2f, hard.Hp);
        // Two shells in total, whether parked in the pool or still flying.
        Assert.Equal(2, pool.dic["Shell(Clone)"].Count + Object.FindObjectsOfType<bulletscript>().Length);
        // Without the stone talent, no stone is fired.
        Assert.Empty(Object.FindObjectsOfType<bullet2script>());

        // With guidance the stone fires at an enemy on the ground.
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("Endless", 1);
            PlayerPrefs.SetString("tf2", "000000010");
        });
        Enemy("EasyEnemy", -2f);
        // With guidance the stone fires within one second.
        Assert.True(Play.Until(() => Object.FindObjectsOfType<bullet2script>().Any(), 1f));
    }

    private static EnemyControl Enemy(string name, float x)
    {
        // Puts an enemy from the pool at the given x with hight and y both -3.5, then sets the
        // position again.
        EnemyControl enemy = pool.instance.Get(name, new Vector3(x, -3.5f, -1f), Quaternion.identity).GetComponent<EnemyControl>();
        enemy.hight = -3.5f;
        enemy.transform.position = new Vector3(x, -3.5f, -1f);
        return enemy;
    }
}
