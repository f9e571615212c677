// The scenes and prefabs of the game, made as the editor would hold them: just the objects that
// the scripts look up by name, tag or field, with the inspector fields and button clicks linked.
using System;
using UnityEngine;

/// <summary>
/// Builds the game's objects in code. Register builds every prefab at once, since Engine.AddPrefab
/// calls its builder straight away, and registers three scene builders that Engine runs when a
/// scene is loaded. Battle, Turret and Spawner pass Resources.Load the same names that Enemy,
/// Bullet and Panel are given here. The helpers Make, Label, Button and Sprite each create a child
/// object with one component. Button wires its click to a method, named by string, of the same
/// script the button hangs under.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Easy and normal enemies get 1 hit point and hard ones 3, set as both maximum and current
        // Hp.
        Enemy("EasyEnemy", EnemyType.easy, 1f);
        Enemy("NormalEnemy", EnemyType.normal, 1f);
        Enemy("HardEnemy", EnemyType.hard, 3f);
        // The number is the height of the bullet's trigger box: 0.5 for shells and stones, and 10
        // for JG, which makes JG a tall column.
        Bullet<bulletscript>("Shell", 0.5f);
        Bullet<bullet2script>("StoneBullet", 0.5f);
        Bullet<JgScript>("JG", 10f);
        // Click handlers are found with Type.GetMethod on the name, so each method named here must
        // be public on the panel class.
        Panel<MainPanel>("UIPanel/MainPanel", p => Button("PauseButton", p, p, "PushPausePanel"));
        Panel<PausePanel>("UIPanel/PausePanel", p =>
        {
            Button("ContinueButton", p, p, "Continue");
            Button("ReturnButton", p, p, "Return");
        });
        Panel<MenuPanel>("UIPanel/MenuPanel", p =>
        {
            // Each sprite starts at its y and tweens to half of it: Banner from 6 to 3, Hill from
            // -6 to -3.
            p.Spritelist = new[] { Sprite("Banner", p, 6f), Sprite("Hill", p, -6f) };
            p.NmodelButton = Button("NmodelButton", p, p, "SetNmodelPanle");
            p.EmodelButton = Button("EmodelButton", p, p, "SetEmodelPanle");
            Button("ShopButton", p, p, "SetShop");
            Button("HelpButton", p, p, "SetHelp");
            p.ReturnButton = Button("ReturnButton", p, p, "ReturnMain");
        });
        Panel<NmodelPanel>("UIPanel/NmodelPanel", p =>
        {
            for (int i = 1; i <= 3; i++)
            {
                UIButton level = Button("Level" + i, p, p, "EnterLevel");
                // The button itself is the argument, so EnterLevel, when it takes one parameter,
                // learns which of Level1 to Level3 was clicked.
                level.onClick[0].argument = level;
                // The sprite gives Show a sprite name to print for each level button.
                level.gameObject.AddComponent<UISprite>();
            }
        });
        Panel<EmodelPanel>("UIPanel/EmodelPanel", p =>
        {
            p.MaxLevel = Label("MaxLevel", p);
            p.casterLevel = Label("casterLevel", p);
            p.StoneLevel = Label("StoneLevel", p);
            p.BatteryLevel = Label("BatteryLevel", p);
            Button("EnterButton", p, p, "EnterEndless");
        });
        Panel<TFPanel>("UIPanel/TFPanel", p =>
        {
            p.tf1Button = Button("tf1Button", p, p, "SetTF1Panle");
            p.tf2Button = Button("tf2Button", p, p, "SetTF2Panle");
            p.tf3Button = Button("tf3Button", p, p, "SetTF3Panle");
            Button("ReturnButton", p, p, "ReturnMenu");
        });
        // Each page gets its own group number, 1 to 3, so turning on a talent turns off only the
        // others on the same page. Group 0 would leave the toggles independent.
        Page<TF1Panel>("TF1Panel", 1, (p, tree, label) => { p.skilltree = tree; p.label = label; });
        Page<TF2Panel>("TF2Panel", 2, (p, tree, label) => { p.skilltree = tree; p.label = label; });
        Page<TF3Panel>("TF3Panel", 3, (p, tree, label) => { p.skilltree = tree; p.label = label; });
        Panel<HelpPanel>("UIPanel/HelpPanel", p => Button("ContinueButton", p, p, "Continue"));
        Panel<LoadPanel>("UIPanel/LoadPanel", p => { });
        // The settle and death panels have no UIPanel/ prefix, because Battle loads them as
        // SettlePanel and DeathPanel.
        Panel<SettlePanel>("SettlePanel", p =>
        {
            Button("ReturnButton", p, p, "Return");
            Button("RestartButton", p, p, "Restart");
        });
        Panel<DeathPanel>("DeathPanel", p =>
        {
            Button("ReturnButton", p, p, "PopPanel");
            Button("RestartButton", p, p, "Restart");
        });
        // newgame is the scene Game.Start loads first; the other two load only when something asks
        // for them by name.
        Engine.AddScene("newgame", Title);
        Engine.AddScene("Scence0", Menu);
        Engine.AddScene("Scence1", Battle);
    }

    private static void Title()
    {
        MainCamera();
        GameObject root = Make("UI Root", null, 0f, 0f);
        start title = root.AddComponent<start>();
        title.clouds = Make("Clouds", root.transform, 0f, 0f);
        // The three clouds sit at x -4, 0 and 4 and slide down from y 8 to 3 while fading in from
        // alpha 0, all over 3 seconds.
        for (int i = 0; i < 3; i++)
        {
            UISprite cloud = Make("Cloud" + i, title.clouds.transform, 0f, 0f).AddComponent<UISprite>();
            TweenAlpha fade = cloud.gameObject.AddComponent<TweenAlpha>();
            fade.from = 0f;
            fade.duration = 3f;
            TweenPosition move = cloud.gameObject.AddComponent<TweenPosition>();
            move.from = new Vector3(i * 4f - 4f, 8f, 0f);
            move.to = new Vector3(i * 4f - 4f, 3f, 0f);
            move.duration = 3f;
        }
        Button("StartButton", title, title, "Startgame");
        Button("ExitButton", title, title, "Endgame");
    }

    private static void Menu()
    {
        MainCamera();
        Transform root = UIRoot();
        GameObject volume = Make("Volume", root, 0f, 0f);
        // The slider is set to 1 before VolumeView or any other component on it wakes.
        volume.AddComponent<UnityEngine.UI.Slider>().value = 1f;
        volume.AddComponent<VolumeView>();
        Make("GameRoot", null, 0f, 0f).AddComponent<GameRoot>();
    }

    /// <summary>
    /// Made in this order so that GameManager.Start runs before the scripts that read its Endless.
    /// </summary>
    private static void Battle()
    {
        GameManager manager = Make("GameManager", null, 0f, 0f).AddComponent<GameManager>();
        manager.winUI = (GameObject)Resources.Load("SettlePanel");
        manager.deathUI = (GameObject)Resources.Load("DeathPanel");
        Make("pool", null, 0f, 0f).AddComponent<pool>();
        MainCamera();
        Transform root = UIRoot();
        UILabel wave = Label("LevelLabel", root);
        wave.gameObject.AddComponent<WaveView>();
        wave.gameObject.AddComponent<WaveCommand>();
        Label("Hp", root).gameObject.AddComponent<HpView>();
        Make("Enemy", null, 0f, 0f);
        Make("Bullet", null, 0f, 0f);
        // The castle stands at (-7.5, -3.5); the 13-high box centred there spans y -10 to 3.
        GameObject castle = Make("Castle", null, -7.5f, -3.5f);
        castle.tag = "Player";
        PlayerControl player = castle.AddComponent<PlayerControl>();
        // The castle starts with 30 hit points and an empty Grade string.
        player.MaxHp = 30;
        player.Grade = "";
        castle.AddComponent<SpriteRenderer>();
        castle.AddComponent<AudioSource>();
        // The castle stands from the ground up to y 3, where flung enemies fly, with its stone on top.
        castle.AddComponent<BoxCollider>().size = new Vector3(2f, 13f, 1f);
        player.JG = Make("JG", castle.transform, 1.5f, 0f);
        // JG hangs 1.5 to the right of the castle and stays hidden until something activates it.
        player.JG.SetActive(false);
        // Children are placed relative to the castle: the battery ends up at (-5.5, -3.5) and the
        // stone at (-7.5, 2), both at z -0.5.
        player.Battey = Turret<BatteryScript>("Weapon", castle.transform, 2f, 0f, "Shell");
        player.Stone = Turret<StoneScript>("Stone", castle.transform, 0f, 5.5f, "StoneBullet");
        GameObject spawners = Make("Spwan", null, 0f, 0f);
        manager.Spwan = spawners;
        Spawner("easypool", spawners, "EasyEnemy", 3f);
        Spawner("normalpool", spawners, "NormalEnemy", 4f);
        Spawner("hardpool", spawners, "HardEnemy", 6f);
        // The spawners are switched off while the scene is still building, so they are not woken
        // at load. Their Spwan components stay asleep until manager.Spwan is activated.
        spawners.SetActive(false);
    }

    private static GameObject Make(string name, Transform parent, float x, float y, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // Parenting before setting localPosition makes x, y and z relative to the parent; with a
        // null parent they are world coordinates.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static void MainCamera()
    {
        // A z of -10 puts the camera in front of the scene at z 0, and MainCamera is the tag
        // Unity's Camera.main looks for. The AudioSource is what Show reports as the music volume.
        GameObject camera = Make("Main Camera", null, 0f, 0f, -10f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The UI root with the loading screen, hidden, and the gold label.
    /// </summary>
    private static Transform UIRoot()
    {
        GameObject root = Make("UI Root", null, 0f, 0f);
        GameObject load = Make("LoadScene", root.transform, 0f, 0f);
        load.AddComponent<LoadScenceHelper>();
        Make("LoadSlider", load.transform, 0f, 0f).AddComponent<UISlider>();
        // The loading screen and its slider are deactivated before the scene wakes, so they stay
        // asleep until shown.
        load.SetActive(false);
        UILabel gold = Label("Gold", root.transform);
        gold.gameObject.AddComponent<ScoreView>();
        gold.gameObject.AddComponent<ScoreCommand>();
        return root.transform;
    }

    private static UILabel Label(string name, Component parent)
    {
        return Make(name, parent.transform, 0f, 0f).AddComponent<UILabel>();
    }

    private static UIButton Button(string name, Component parent, MonoBehaviour target, string method)
    {
        UIButton button = Make(name, parent.transform, 0f, 0f).AddComponent<UIButton>();
        // The click calls the named method on target, with no argument unless one is set on the
        // delegate later.
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    private static UISprite Sprite(string name, Component parent, float fromY)
    {
        UISprite sprite = Make(name, parent.transform, 0f, fromY).AddComponent<UISprite>();
        TweenPosition slide = sprite.gameObject.AddComponent<TweenPosition>();
        slide.from = new Vector3(0f, fromY, 0f);
        // The tween ends halfway to the origin, at half of the starting y.
        slide.to = new Vector3(0f, fromY / 2f, 0f);
        return sprite;
    }

    private static void Panel<T>(string path, Action<T> parts) where T : BasePanel, new()
    {
        Engine.AddPrefab(path, () =>
        {
            // The panel object is named after its class, such as MainPanel, and parts adds its
            // children and links its fields.
            T panel = Make(typeof(T).Name, null, 0f, 0f).AddComponent<T>();
            parts(panel);
            return panel.gameObject;
        });
    }

    /// <summary>
    /// A talent page: the Upgrade button first, nine toggles in one group, each with its lock, the
    /// description and the reset button.
    /// </summary>
    private static void Page<T>(string name, int group, Action<T, UIToggle[], UILabel> link) where T : BasePanel, new()
    {
        Panel<T>("UIPanel/" + name, p =>
        {
            UIButton upgrade = Button("Upgrade", p, p, "Levelup");
            upgrade.gameObject.AddComponent<BoxCollider>();
            upgrade.gameObject.AddComponent<AudioSource>();
            Label("UpgradeLabel", upgrade);
            UIToggle[] tree = new UIToggle[9];
            for (int i = 0; i < tree.Length; i++)
            {
                tree[i] = Make("Talent" + i, p.transform, 0f, 0f).AddComponent<UIToggle>();
                tree[i].group = group;
                tree[i].gameObject.AddComponent<Item>();
                Make("Lock", tree[i].transform, 0f, 0f).AddComponent<UISprite>().spriteName = "lock";
                // Every change calls UpdateChecked, so turning a talent on while another on the
                // page is on calls it twice: first for the one switched off, then for the new one.
                tree[i].onChange.Add(new EventDelegate(p, "UpdateChecked"));
            }
            // The description label is made after the nine toggles, so it follows them among the
            // page's children.
            link(p, tree, Label("Description", p));
            Button("ResetButton", p, p, "ReSkill");
        });
    }

    private static void Enemy(string name, EnemyType type, float hp)
    {
        Engine.AddPrefab(name, () =>
        {
            // A z of -1 puts enemies in front of the castle, which stands at z 0.
            GameObject enemy = Make(name, null, 0f, 0f, -1f);
            enemy.tag = "enemy";
            EnemyControl control = enemy.AddComponent<EnemyControl>();
            control.mType = type;
            control.MaxHp = hp;
            control.Hp = hp;
            Rigidbody body = enemy.AddComponent<Rigidbody>();
            // With gravity off, enemies keep their height; the trigger collider reports overlaps
            // instead of blocking.
            body.useGravity = false;
            body.mass = 10f;
            enemy.AddComponent<BoxCollider>().isTrigger = true;
            enemy.AddComponent<AudioSource>();
            enemy.AddComponent<Animator>();
            enemy.AddComponent<SpriteRenderer>();
            return enemy;
        });
    }

    private static void Bullet<T>(string name, float height) where T : BulletBase, new()
    {
        Engine.AddPrefab(name, () =>
        {
            GameObject bullet = Make(name, null, 0f, 0f, -1f);
            bullet.AddComponent<T>();
            BoxCollider box = bullet.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The box is 0.5 wide and height tall, and the bullet gets no Rigidbody of its own.
            box.size = new Vector3(0.5f, height, 1f);
            return bullet;
        });
    }

    /// <summary>
    /// The battery stands before the castle and fires along the enemies' path; the stone sits above.
    /// </summary>
    private static GameObject Turret<T>(string name, Transform castle, float x, float y, string bullet) where T : PropControl, new()
    {
        GameObject go = Make(name, castle, x, y, -0.5f);
        T turret = go.AddComponent<T>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<BoxCollider>();
        // The Fsq child sits 0.6 along x from the turret.
        turret.Fsq = Make("Fsq", go.transform, 0.6f, 0f);
        // The name must match one passed to Bullet in Register, which here means Shell or
        // StoneBullet.
        turret.bullet = (GameObject)Resources.Load(bullet);
        return go;
    }

    private static void Spawner(string name, GameObject parent, string enemy, float every)
    {
        // All three spawners stand at (8, -4, -1) under the inactive Spwan object, with spawnTime
        // 3, 4 and 6.
        Spwan spawner = Make(name, parent.transform, 8f, -4f, -1f).AddComponent<Spwan>();
        spawner.spawnTime = every;
        spawner.enemyPrefab = (GameObject)Resources.Load(enemy);
    }
}
