// Does the engine's part for the example: builds the game's scene in code from the real
// classes, with their fields set as the editor would, and runs it frame by frame from commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExampleGame
{
    const int EnemyLayer = 8;
    Dictionary<Component, string> shown = new Dictionary<Component, string>();

    public ExampleGame(bool debug)
    {
        Build(debug);
        EngineHost.StartScene();
    }

    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    static Collider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        var c = g.AddComponent<Collider>();
        c.center = center;
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    static GameObject UIButton(string name, GameObject parent, UnityAction onClick)
    {
        var g = Obj(name, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static ParticleSystem Particles(string name, GameObject parent = null)
    {
        var g = Obj(name, parent);
        if (parent == null) EngineHost.Prefab(g);
        return g.AddComponent<ParticleSystem>();
    }

    static T Weapon<T>(string name, GameObject player, float damage, float delay) where T : Weapon, new()
    {
        var g = Obj(name, player);
        var w = g.AddComponent<T>();
        w.damage = damage;
        w.delay = delay;
        w.shotPoint = Obj("ShotPoint", g, new Vector3(0, 1.5f, 0.8f)).transform;
        g.AddComponent<AudioSource>();
        return w;
    }

    static Healthbar Bar(string name, GameObject parent, bool inWorld)
    {
        var g = Obj(name, parent, new Vector3(0, 2.3f, 0));
        var bar = g.AddComponent<Healthbar>();
        bar.healthbar = g.AddComponent<Image>();
        bar.inWorld = inWorld;
        return bar;
    }

    void Build(bool debug)
    {
        Box(Obj("Ground"), new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));

        var player = Obj("Player");
        player.tag = "Player";
        Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        player.AddComponent<Rigidbody>();
        player.AddComponent<CharacterControl>();
        var camera = Obj("Main Camera", player, new Vector3(0, 1.6f, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var spine = Obj("Spine", player, new Vector3(0, 1.2f, 0)).transform;
        player.AddComponent<CharacterUserControl>().spineBone = spine;
        player.AddComponent<Animator>();
        var rifle = Weapon<RaycastBasedWeapon>("Rifle", player, 10, 0.2f);
        rifle.ps = Particles("Impact");
        rifle.bloodps = Particles("Blood");
        rifle.shotPs = Particles("Muzzle", rifle.gameObject);
        var launcher = Weapon<BulletBasedWeapon>("Launcher", player, 30, 1);
        launcher.shotForce = 20;
        launcher.bulletPrefab = Obj("Bullet");
        Box(launcher.bulletPrefab, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true);
        launcher.bulletPrefab.AddComponent<Rigidbody>().useGravity = false;
        var bullet = launcher.bulletPrefab.AddComponent<Bullet>();
        bullet.damageRadius = 2;
        bullet.liveTime = 5;
        bullet.hitMask = 1 << EnemyLayer;
        bullet.hitParticles = Particles("BulletHit");
        EngineHost.Prefab(launcher.bulletPrefab);
        var flamethrower = Weapon<ParticleBasedWeapon>("Flamethrower", player, 0, 0.1f);
        flamethrower.bulletSpeed = 10;
        flamethrower.ps = Particles("Flame", flamethrower.gameObject);
        launcher.gameObject.SetActive(false);
        flamethrower.gameObject.SetActive(false);
        var playerScript = player.AddComponent<Player>();
        playerScript.weapons = new Weapon[] { rifle, launcher, flamethrower };
        playerScript.spineBone = spine;
        player.AddComponent<PlayerDestroyableObject>().maxHealth = 100;
        Bar("PlayerHealthbar", player, false);

        var explosion = Particles("Explosion").gameObject;
        Vector3[] posts = { new Vector3(0, 0, 10), new Vector3(5, 0, 15), new Vector3(-5, 0, 25) };
        for (int i = 0; i < posts.Length; i++)
        {
            var e = Obj("Enemy" + (i + 1), null, posts[i]);
            e.tag = "Enemy";
            e.layer = EnemyLayer;
            Box(e, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
            var enemy = e.AddComponent<Enemy>();
            enemy.detectRadius = 8;
            enemy.attackDistance = 2;
            enemy.attackCheckPoint = Obj("AttackPoint", e, new Vector3(0, 1, 0)).transform;
            enemy.attackCheckRadius = 2;
            enemy.damage = 10;
            enemy.minDistanceFromStart = 1;
            enemy.maxDistanceFromStart = 20;
            var body = e.AddComponent<DestroyableObject>();
            body.maxHealth = 30;
            body.liveTime = 3;
            body.destroyParticles = explosion;
            e.AddComponent<RagdollHelper>();
            var limb = Obj("Limb", e, new Vector3(0, 1, 0));
            Box(limb, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)).enabled = false;
            limb.AddComponent<Rigidbody>().isKinematic = true;
            e.AddComponent<NavMeshAgent>().speed = 3;
            e.AddComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>();
            e.AddComponent<Animator>().Bind("attack", "OnAttack", 1);
            Bar(e.name + "Healthbar", e, true);
        }

        var medkit = Obj("Medkit");
        Box(medkit, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1), true);
        var heal = medkit.AddComponent<Heal>();
        heal.count = 20;
        heal.collectSound = new AudioClip();
        EngineHost.Prefab(medkit);
        var spawner = Obj("HealSpawner", null, new Vector3(3, 0, 4)).AddComponent<MySpawner>();
        spawner.prefabs = new[] { medkit };
        spawner.spawnDelay = 5;
        spawner.minDistanceToPlayer = 15;

        var hud = Obj("HUD");
        var controller = Obj("GameController").AddComponent<GameController>();
        typeof(GameController).GetField("enemiesToKill", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, 3);
        controller.gameTime = 300;
        controller.killedEnemiesText = Label("KillsText", hud);
        controller.timeText = Label("TimeText", hud);
        var menu = Obj("GameMenu").AddComponent<GameMenu>();
        menu.endPanel = Obj("EndPanel", hud, default, false);
        menu.endText = Label("EndText", menu.endPanel);
        menu.replayButton = UIButton("ReplayButton", menu.endPanel, menu.Replay);
        menu.pausePanel = Obj("PausePanel", hud, default, false);
        UIButton("ResumeButton", menu.pausePanel, menu.Resume);
        hud.AddComponent<PlatformSpecific>().pauseButton = UIButton("PauseButton", hud, menu.Pause);
        Obj("SoundPlayer").AddComponent<AudioSource>().gameObject.AddComponent<SoundPlayer>();
        var notification = Obj("Notification", hud).AddComponent<UINotification>();
        notification.panel = Obj("NotificationPanel", notification.gameObject);
        notification.text = Label("NotificationText", notification.panel);

        var canvas = Obj("AchievementsCanvas");
        canvas.AddComponent<Canvas>();
        var ui = canvas.AddComponent<AchievementsUI>();
        ui.debug = debug;
        var window = Obj("ProfileWindow", canvas, default, false).AddComponent<ProfileWindow>();
        ui.profileWindowHorizontal = ui.profileWindowVertical = window;
        window.content = Obj("Content", window.gameObject).transform;
        window.levelText = Label("LevelText", window.gameObject);
        window.xpText = Label("XPText", window.gameObject);
        window.xpBar = Obj("XPBar", window.gameObject).AddComponent<Image>();
        window.goldText = Label("GoldText", window.gameObject);
        UIButton("CloseButton", window.gameObject, ui.CloseProfileWindow);
        window.panelPrefab = Panel(Obj("AchievementPanel"));
        EngineHost.Prefab(window.panelPrefab.gameObject);
        ui.notification = Panel(Obj("AchievementNotice", canvas));
        UIButton("ProfileButton", canvas, ui.ShowProfileWindow);
        UIButton("ShopButton", canvas, ui.ShopButton_OnClick);
        UIButton("ShareButton", canvas, ui.ShareButton_OnClick);
        UIButton("LeaderboardButton", canvas, ui.LeaderboardButton_OnClick);
    }

    static AchievementPanel Panel(GameObject g)
    {
        g.AddComponent<Image>();
        var panel = g.AddComponent<AchievementPanel>();
        panel.lockedColor = Color.red;
        panel.unlockedColor = Color.yellow;
        panel.nameField = Label("Name", g);
        panel.descriptionField = Label("Description", g);
        var reward = Obj("RewardButton", g, default, false);
        panel.rewardButton = reward.AddComponent<Button>();
        Label("RewardText", reward);
        panel.progressImage = Obj("Progress", g).AddComponent<Image>();
        return panel;
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++) EngineHost.Frame();
    }

    /// <summary>Runs one command line and returns all it printed.</summary>
    public string Run(string line)
    {
        if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) return "";
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
        finally { Console.SetOut(console); }
        var now = new Dictionary<Component, string>();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) now[t] = t.text.Replace("\n", " / ");
        foreach (var h in UnityEngine.Object.FindObjectsOfType<Healthbar>()) now[h] = Math.Round(h.healthbar.fillAmount * 100) + "%";
        foreach (var pair in now.Where(p => !shown.TryGetValue(p.Key, out string s) || s != p.Value))
            output.WriteLine(pair.Key.gameObject.name + ": " + pair.Value);
        shown = now;
        Console.Write(output);
        return output.ToString();
    }

    void Command(string[] words)
    {
        string rest = string.Join(" ", words.Skip(1));
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Frames(F(1)); break;
            case "hold": Input.Hold(rest); break;
            case "release": Input.Release(rest); break;
            case "press": Input.Hold(rest); Frames(0); Input.Release(rest); break;
            case "axis": Input.SetAxis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), F(words.Length - 1)); break;
            case "aim": Camera.main.transform.LookAt(new Vector3(F(1), F(2), F(3))); break;
            case "gui": GUI.clicked = rest; Frames(0); break;
            case "click":
                var target = GameObject.Find(rest);
                if (target == null) { Console.WriteLine("No " + rest + " on screen"); break; }
                if (target.GetComponent<Button>() is Button button) button.onClick.Invoke();
                else target.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData());
                Frames(0);
                break;
            default: Console.WriteLine("Unknown command: " + string.Join(" ", words)); break;
        }
    }
}
