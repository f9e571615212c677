/*
 * Plays each job of the game from start to finish through the example's scenes, driving it with
 * clicks, taps, swipes, key presses and waits, then reading labels, saved data and object state.
 * Every test begins with Play.Load, which wipes saved data and resets the singletons, the time
 * scale and the quit flag, so any saved values a test needs go in its callback. Time is counted in
 * frames. Play.Until runs at most sixty frames for each second asked, and Play.Reach waits for a
 * fresh UI Root in the named scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each played through the example's scenes.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartPlaysTheCloudsBackThenLoadsTheMenuAndExitQuits()
    {
        Play.Load("newgame");
        Game.Wait(3f);
        UISprite cloud = Play.Find<UISprite>("Cloud0");
        // After three seconds the cloud is fully opaque, to two decimals.
        Assert.Equal(1f, cloud.alpha, 2);
        Game.Click("StartButton");
        Game.Wait(1.5f);
        // Halfway through the start animation the cloud is partly faded and has risen, and the
        // ranges leave room for frame timing.
        Assert.InRange(cloud.alpha, 0.3f, 0.7f);
        Assert.InRange(cloud.transform.localPosition.y, 4f, 7f);
        Game.Wait(1.9f);
        // 3.4 seconds after the click the menu has still not loaded, and Reach then allows up to
        // three more seconds.
        Assert.Equal("newgame", Engine.Scene);
        Play.Reach("Scence0");

        Play.Load("newgame");
        Game.Click("ExitButton");
        // Load set the quit flag to false, so only the Exit click can have set it.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuSwapsTheModePanelsAndReturnSavesTheGold()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetInt("Gold", 7));
        Assert.True(Play.Shown("NmodelPanel(Clone)"));
        // The button of the panel already shown is disabled, and the two buttons swap when the
        // other panel opens.
        Assert.False(Play.Find<UIButton>("NmodelButton").enabled);
        Game.Click("EmodelButton");
        Assert.False(Play.Shown("NmodelPanel(Clone)"));
        Assert.True(Play.Shown("EmodelPanel(Clone)"));
        Assert.False(Play.Find<UIButton>("EmodelButton").enabled);
        Assert.True(Play.Find<UIButton>("NmodelButton").enabled);

        // Event 2 carries a gold gain: the 7 seeded plus 5 gives the 12 that Return writes.
        RoleEventManagerText.GlobalSingleton().NotifyEvent(2, 5);
        Game.Click("ReturnButton");
        Assert.Equal(12, PlayerPrefs.GetInt("Gold"));
        Assert.True(Play.Shown("LoadScene"));
        Play.Reach("newgame");
    }

    [Fact]
    public void LoadingScreenClimbsAPercentAFrameThenSwitches()
    {
        Play.Load("Scence0");
        Game.Click("Level1");
        UISlider slider = Play.Find<UISlider>("LoadSlider");
        // The first frame after the click puts the slider at one percent.
        Assert.Equal(0.01f, slider.value, 3);
        Game.Wait(0.5f);
        // Thirty frames later the slider has gained thirty percent more: 0.01 + 0.30 = 0.31.
        Assert.Equal(0.31f, slider.value, 3);
        Game.Wait(69 / 60f);
        // Another 69 frames bring it to 0.31 + 0.69 = 1, and the scene has not yet changed.
        Assert.Equal(1f, slider.value, 3);
        Assert.Equal("Scence0", Engine.Scene);
        Engine.Frame(Game.FrameTime);
        // The switch happens on the frame after the slider is full.
        Assert.Equal("Scence1", Engine.Scene);
        Assert.False(Play.Shown("LoadScene"));
    }

    [Fact]
    public void LevelButtonsShowTheSavedProgressAndEnterTheLevel()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetInt("level2", 2));
        // Each level button's sprite follows the value saved for that level, and only level2 is
        // seeded here.
        Assert.Equal("button2", Play.Find<UISprite>("Level1").spriteName);
        Assert.Equal("button1", Play.Find<UISprite>("Level2").spriteName);
        Assert.Equal("button3", Play.Find<UISprite>("Level3").spriteName);
        Game.Click("Level3");
        // Level3 has nothing saved, and its click opens no loading screen.
        Assert.False(Play.Shown("LoadScene"));

        Game.Click("Level2");
        Assert.Equal(0, PlayerPrefs.GetInt("Endless"));
        // Entering a numbered level saves it as a normal, non-endless game.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Play.Reach("Scence1");
        Assert.Equal("2", Play.Text("LevelLabel"));
    }

    [Fact]
    public void EndlessPanelShowsTheSavedLevelsAndEntersTheBattle()
    {
        Play.Load("Scence0", () =>
        {
            PlayerPrefs.SetInt("maxLevel", 6);
            PlayerPrefs.SetString("tf1", "111000000");
            PlayerPrefs.SetString("tf2", "110100000");
            PlayerPrefs.SetString("tf3", "000000100");
        });
        Game.Click("EmodelButton");
        // The endless panel shows the saved best wave, and each turret's level label is read from
        // a saved talent string.
        Assert.Equal("6", Play.Text("MaxLevel"));
        Assert.Equal("lv.3", Play.Text("casterLevel"));
        Assert.Equal("lv.4", Play.Text("StoneLevel"));
        Assert.Equal("lv.5", Play.Text("BatteryLevel"));

        RoleEventManagerText.GlobalSingleton().NotifyEvent(2, 4);
        Game.Click("EnterButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Endless"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        // Entering endless saves Endless 1, starts at wave 3 and saves the 4 gold the event added.
        Assert.Equal(4, PlayerPrefs.GetInt("Gold"));
        Play.Reach("Scence1");
        Assert.Equal("3", Play.Text("LevelLabel"));
        Assert.True(Play.Shown("Weapon"));
    }

    [Fact]
    public void ShopSellsATalentAndSavesThePageOnLeaving()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetInt("Gold", 50));
        Game.Click("ShopButton");
        Game.Click("Talent0");
        // The description ends with the talent's price, and buying it takes that 20 from the 50.
        Assert.EndsWith("\n20$", Play.Text("Description"));
        Game.Click("Upgrade");
        Assert.Equal("30", Play.Text("Gold"));
        Assert.True(Play.Find<Item>("Talent0").activation);
        Assert.Equal(0f, Play.Find<Item>("Talent0").suo.alpha);

        Game.Click("tf2Button");
        // Switching pages saves the page being left, with Talent0 marked as bought.
        Assert.Equal("100000000", PlayerPrefs.GetString("tf1"));
        Assert.False(Play.Shown("TF1Panel(Clone)"));
        Assert.True(Play.Shown("TF2Panel(Clone)"));
        Game.Click("ReturnButton");
        Assert.False(Play.Shown("TFPanel(Clone)"));
        // Return closes the talent window and saves the page that was open.
        Assert.Equal("000000000", PlayerPrefs.GetString("tf2"));
    }

    [Fact]
    public void HelpOpensOverTheMenuAndContinueReturns()
    {
        Play.Load("Scence0");
        Game.Click("HelpButton");
        Assert.True(Play.Shown("HelpPanel(Clone)"));
        Game.Click("ContinueButton");
        Assert.False(Play.Shown("HelpPanel(Clone)"));
        // Closing help shows the mode panel that was under it again.
        Assert.True(Play.Shown("NmodelPanel(Clone)"));
    }

    [Fact]
    public void KillsAddGoldByTypeAndTheSaveEventWritesIt()
    {
        Play.Load("Scence0", () => PlayerPrefs.SetInt("Gold", 5));
        UILabel menuGold = Play.Find<UILabel>("Gold");
        Game.Click("Level1");
        Play.Reach("Scence1");
        // The gold seeded in the menu is carried into the battle.
        Assert.Equal("5", Play.Text("Gold"));
        foreach (string name in new[] { "EasyEnemy", "NormalEnemy", "HardEnemy" })
        {
            pool.instance.Get(name, new Vector3(3f, -4f, -1f), Quaternion.identity).GetComponent<EnemyControl>().Damage(0, 5);
        }
        // Killing one enemy of each type adds 6 in total, so 5 + 6 = 11.
        Assert.Equal("11", Play.Text("Gold"));
        // The menu's gold, gone with its scene, is no longer written.
        Assert.Equal("5", menuGold.text);
        // Event 9 writes the current gold to saved data.
        RoleEventManagerText.GlobalSingleton().NotifyEvent(9, 1);
        Assert.Equal(11, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void VolumeSliderSetsTheMusicVolume()
    {
        Play.Load("Scence0");
        Game.Do("slide Volume 0.25");
        Assert.Equal(0.25f, Camera.main.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void BattleSpawnsForTwentySecondsThenWinsOrGoesToTheNextEndlessWave()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 1));
        Assert.Equal("1", Play.Text("LevelLabel"));
        Game.Wait(19.9f);
        // The spawner is still active at 19.9 seconds and gone by 20.1.
        Assert.True(Play.Shown("Spwan"));
        Game.Wait(0.2f);
        Assert.False(Play.Shown("Spwan"));
        Assert.True(Play.Until(() => Play.Shown("SettlePanel(Clone)"), 15f));
        // The settle panel appears only once no enemies are left.
        Assert.Empty(Play.Enemies());

        Play.Load("Scence1", () => PlayerPrefs.SetInt("Endless", 1));
        // An endless game starts at wave 3, and the spawner comes back for wave 4 within 90
        // seconds.
        Assert.Equal("3", Play.Text("LevelLabel"));
        Assert.True(Play.Until(() => Play.Text("LevelLabel") == "4", 90f));
        Assert.True(Play.Shown("Spwan"));
        Game.Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SpawnersKeepTheirWaveGatesAndSpeedUp()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 2));
        Spwan easy = Play.Find<Spwan>("easypool");
        Spwan hard = Play.Find<Spwan>("hardpool");
        Game.Wait(8.5f);
        EnemyType[] types = Play.Enemies().Select(e => e.mType).ToArray();
        Assert.Contains(EnemyType.easy, types);
        Assert.Contains(EnemyType.normal, types);
        // On level 2 at 8.5 seconds, easy and normal enemies have come but no hard ones yet.
        Assert.DoesNotContain(EnemyType.hard, types);
        Game.Wait(12f);
        Assert.Equal(2.9f, easy.spawnTime, 3);
        // By 20.5 seconds both spawners have shortened their intervals.
        Assert.Equal(5.6f, hard.spawnTime, 3);

        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 3));
        Game.Wait(6.5f);
        // On level 3 hard enemies come by 6.5 seconds, so the hard gate depends on the level.
        Assert.Contains(EnemyType.hard, Play.Enemies().Select(e => e.mType));

        // In a long endless game, the castle kept standing, the interval stops at one step instead
        // of reaching 0.
        Play.Load("Scence1", () => PlayerPrefs.SetInt("Endless", 1));
        hard = Play.Find<Spwan>("hardpool");
        // The huge castle Hp keeps the game from ending during the 301-second wait.
        Play.Find<PlayerControl>("Castle").hp = 100000;
        Game.Wait(301f);
        Assert.Equal(0.4f, hard.spawnTime, 3);
    }

    [Fact]
    public void FlungEnemiesDieWhenSwipedDownOrFlyOnToTheCastleAndTheLevelEnds()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 2));
        // A tap on the empty sky leaves alone the enemy that an earlier tap caught and let go.
        EnemyControl enemy = Fling(0f);
        Game.Do("tap 0 4.5");
        // The enemy caught and let go by the first swipe still has its Hp of 1 after the tap.
        Assert.Equal(1f, enemy.Hp);
        enemy = Fling();
        // A swipe upward throws the enemy and sets its Hp to 0 on the way into Fly.
        Assert.Equal(0f, enemy.Hp);
        Assert.Equal(StateId.Fly, enemy.fsm.CurrentState.ID);
        Game.Wait(4f);
        Vector3 p = enemy.transform.position;
        // After four seconds of flight the enemy is near height 3.
        Assert.Equal(3f, p.y, 1);

        Game.Do($"swipe {p.x} {p.y} {p.x} {p.y - 2f}");
        Assert.Equal(-1f, enemy.Hp);
        // The downward swipe kills the thrown enemy, which gives 2 gold for a normal enemy.
        Assert.Equal("2", Play.Text("Gold"));
        Assert.Equal(StateId.Death, enemy.fsm.CurrentState.ID);
        Assert.True(Play.Until(() => !enemy.gameObject.activeSelf, 4f));
        Assert.Contains(enemy.gameObject, pool.dic["NormalEnemy(Clone)"].Cast<GameObject>());
        // The dead enemy goes back into the pool's list for its clone name with its Hp restored.
        Assert.Equal(enemy.MaxHp, enemy.Hp);

        // Left alone, a flung enemy flies left to the castle, hurts it and goes back to the pool.
        PlayerControl castle = Play.Find<PlayerControl>("Castle");
        enemy = Fling();
        int hp = castle.hp;
        Assert.True(Play.Until(() =>
        {
            if (enemy.gameObject.activeSelf)
            {
                // The castle's Hp is taken on every frame that the enemy is still out, so the
                // check afterwards compares against the value just before the enemy went back.
                hp = castle.hp;
            }
            return !enemy.gameObject.activeSelf;
        }, 25f));
        // In the frame it went back, the castle lost hp.
        Assert.True(castle.hp < hp);
        // The enemy went back while it was in the upper left, by the castle.
        Assert.True(enemy.transform.position.x < -5.9f && enemy.transform.position.y > 2.5f);
        Assert.Equal(enemy.MaxHp, enemy.Hp);
        Assert.True(Play.Until(() => Play.Shown("SettlePanel(Clone)"), 15f));
    }

    /// <summary>
    /// Swipes up the next normal enemy that runs, which flings it; with no rise it is caught and let go.
    /// </summary>
    private static EnemyControl Fling(float rise = 2f)
    {
        EnemyControl enemy = null;
        // The assignment inside the condition keeps the enemy found, and the wait lasts at most
        // 300 frames.
        Assert.True(Play.Until(() => (enemy = Play.Enemies().FirstOrDefault(e => e.mType == EnemyType.normal && e.fsm.CurrentState.ID == StateId.Run)) != null, 5f));
        Vector3 p = enemy.transform.position;
        // Swipes from the enemy's own position to rise units above it.
        Game.Do($"swipe {p.x} {p.y} {p.x} {p.y + rise}");
        return enemy;
    }

    [Fact]
    public void TalentsShapeTheCastleAndTapsFireTheLaserAndTheVolley()
    {
        Play.Load("Scence1", () =>
        {
            PlayerPrefs.SetInt("Endless", 1);
            PlayerPrefs.SetString("tf1", "111010001");
            PlayerPrefs.SetString("tf3", "000000010");
        });
        // The saved talents set the castle's starting Hp to 46.
        Assert.Equal("46", Play.Text("Hp"));
        Game.Do("tap -7.5 -3.5");
        Assert.True(Play.Shown("JG(Clone)"));
        Game.Wait(1.5f);
        Assert.False(Play.Shown("JG(Clone)"));
        Game.Do("tap -7.5 -3.5");
        // A second tap at the same spot straight after does not bring the laser back.
        Assert.False(Play.Shown("JG(Clone)"));

        Game.Do("tap -5.5 -3.5");
        Game.Wait(1.2f);
        // A tap at the other spot fires a volley of at least three bullets within 1.2 seconds.
        Assert.True(Object.FindObjectsOfType<bulletscript>().Length >= 3);

        RoleEventManagerText.GlobalSingleton().NotifyEvent(0, 46);
        // Event 0 takes Hp away, and 46 takes all of it.
        Assert.Equal("0", Play.Text("Hp"));
        Game.Wait(0.1f);
        Assert.True(Play.Shown("DeathPanel(Clone)"));
    }

    [Fact]
    public void TheBatteryShootsAnEnemyInRangeOnlyInEndless()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("Endless", 1));
        EnemyControl enemy = pool.instance.Get("EasyEnemy", new Vector3(1f, -3.5f, -1f), Quaternion.identity).GetComponent<EnemyControl>();
        enemy.hight = -3.5f;
        enemy.transform.position = new Vector3(1f, -3.5f, -1f);
        // In endless the battery kills an easy enemy placed in range within two seconds, which
        // gives 1 gold.
        Assert.True(Play.Until(() => enemy.Hp < 0f, 2f));
        Assert.Equal("1", Play.Text("Gold"));

        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 1));
        Assert.False(Play.Shown("Weapon"));
        // A normal level shows neither turret.
        Assert.False(Play.Shown("Stone"));
    }

    [Fact]
    public void PauseFreezesTimeContinueResumesReturnSavesAndGoesToTheMenu()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("Gold", 3));
        Game.Click("PauseButton");
        // Pausing stops time.
        Assert.Equal(0f, Time.timeScale);
        Game.Click("ContinueButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PausePanel(Clone)"));

        Game.Click("PauseButton");
        RoleEventManagerText.GlobalSingleton().NotifyEvent(2, 4);
        Game.Click("ReturnButton");
        // Return from the pause panel saves the gold, 3 + 4 = 7.
        Assert.Equal(7, PlayerPrefs.GetInt("Gold"));
        Play.Reach("Scence0");
        // Reach does not touch the time scale, so the game itself put it back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void WinningALevelOpensTheNextAndRestartPlaysAgain()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 1));
        Assert.True(Play.Until(() => Play.Shown("SettlePanel(Clone)"), 40f));
        Game.Click("ReturnButton");
        Assert.Equal(2, PlayerPrefs.GetInt("level1"));
        // Winning level 1 saves level1 as 2 and level2 as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Play.Reach("Scence0");
        Assert.Equal("button2", Play.Find<UISprite>("Level2").spriteName);

        Play.Load("Scence1", () => PlayerPrefs.SetInt("level", 1));
        Assert.True(Play.Until(() => Play.Shown("SettlePanel(Clone)"), 40f));
        Game.Click("RestartButton");
        Play.Reach("Scence1");
        // Restart reloads the same level.
        Assert.Equal("1", Play.Text("LevelLabel"));
        Assert.False(Play.Shown("SettlePanel(Clone)"));
    }

    [Fact]
    public void DefeatFreezesTimeSavesTheBestWaveAndGoldThenReturnsOrRestarts()
    {
        Play.Load("Scence1", () => PlayerPrefs.SetInt("Endless", 1));
        RoleEventManagerText.GlobalSingleton().NotifyEvent(2, 6);
        RoleEventManagerText.GlobalSingleton().NotifyEvent(0, 30);
        Game.Wait(0.1f);
        Assert.True(Play.Shown("DeathPanel(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        // Defeat saves the best wave as 2 and the gold gained during the game as 6.
        Assert.Equal(2, PlayerPrefs.GetInt("maxLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("Gold"));
        Game.Click("RestartButton");
        // Restart after an endless defeat sets the level back to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Play.Reach("Scence1");
        // Time runs again after the restarted scene loads.
        Assert.Equal(1f, Time.timeScale);

        RoleEventManagerText.GlobalSingleton().NotifyEvent(0, 30);
        Game.Wait(0.1f);
        Game.Click("ReturnButton");
        Play.Reach("Scence0");
    }

    [Fact]
    public void ViewportFollowsItsMarkersOnTheSourceCamerasScreen()
    {
        // Builds a scene in code holding only the main camera, the map camera and its two markers,
        // so no other object changes the result.
        Engine.AddScene("viewport", () =>
        {
            GameObject main = new GameObject("Main Camera");
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            UIViewport viewport = new GameObject("Map Camera").AddComponent<UIViewport>();
            viewport.gameObject.AddComponent<Camera>();
            viewport.topLeft = new GameObject("TopLeft").transform;
            viewport.topLeft.position = new Vector3(-40f / 9f, 2.5f, 0f);
            viewport.bottomRight = new GameObject("BottomRight").transform;
            viewport.bottomRight.position = new Vector3(0f, -2.5f, 0f);
        });
        Play.Load("viewport");
        Camera camera = Play.Find<Camera>("Map Camera");
        // The map camera's rect is checked component by component, within 1e-4 of the expected
        // values.
        Assert.Equal(new[] { 0.25f, 0.25f, 0.25f, 0.5f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }, (a, b) => System.Math.Abs(a - b) < 1e-4f);
        Assert.Equal(0.5f, camera.orthographicSize, 3);
    }
}
