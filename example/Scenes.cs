// The host's scenes, built in code as the Unity scenes hold them: objects, names, tags, components,
// inspector values, prefabs, animation clips and the buttons' OnClick targets.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public static class Scenes
{
    public static void Loading()
    {
        var canvas = new GameObject("Canvas").transform;
        Label("Loading", canvas, "Loading...");
        var fade = Panel("Fade", canvas).gameObject;
        // FadeInOut plays this clip by the name "FadeOut" through the Animation it finds on the
        // same object, so the clip name and the shared object must stay as they are.
        fade.AddComponent<Animation>().clips.Add(new AnimationClip("FadeOut", 1));
        var loading = new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>();
        // The name must match a scene builder that Program.Start registers.
        loading.SceneName = "InGame";
        loading.LoadingFadeInOut = fade.AddComponent<FadeInOut>();
    }

    public static void InGame()
    {
        // Every manager shares this one object, and the fields below link them by hand as the
        // inspector would.
        var managers = new GameObject("GameManager");
        var gm = managers.AddComponent<GameManager>();
        var dm = managers.AddComponent<DataManager>();
        var om = managers.AddComponent<OptionManager>();
        var lm = managers.AddComponent<LanguageManager>();
        var uim = managers.AddComponent<UIManager>();
        var board = managers.AddComponent<BestScoreSystem>();
        var exit = managers.AddComponent<Exit>();
        // BannerID is set before any frame runs, because AdMobManager.Start reads it to create the
        // bottom banner.
        exit.AMM = managers.AddComponent<AdMobManager>();
        exit.AMM.BannerID = "test-banner";
        // Program.Click needs a live EventSystem, so clicks only reach buttons while this object
        // exists and is active.
        exit.Touch = new GameObject("EventSystem").AddComponent<EventSystem>();
        gm.GameOverEffectSound = managers.AddComponent<AudioSource>();
        // The chained assignment gives all four managers the same GameManager.
        board.GM = dm.GM = om.GM = lm.GM = gm;
        board.leaderboard_id = "best_score";
        dm.OM = lm.OM = gm.OM = om;
        om.DM = gm.DM = dm;
        om.LM = lm;
        gm.UIM = uim;
        gm.MaxPillar = 10;
        gm.KickPower = 1;
        gm.ItemLevel = 2;
        // MaxLife and LifeGauge both start at 20, so the screen first shows 20.0/20.
        gm.MaxLife = gm.LifeGauge = 20;
        gm.mValue = 2;
        gm.LifePlus = 1;
        gm.LifeLevel = 1;
        gm.LifeCounts = gm.LifeCountPlus = 5;
        gm.CoinScorePlus = 50;
        gm.KickScorePlus = 10;
        gm.GameVer = "v1.0";

        var em = gm.EM = new GameObject("EnviromentManager").AddComponent<EnviromentManager>();
        em.offset = 0.95f;
        em.mValue = 0.05f;
        var sky = new GameObject("Sky");
        sky.AddComponent<Sky>().speed = 2;
        // The Sky needs a MeshRenderer with a Material, because Program.Screen reads its
        // mainTextureOffset.
        em.Sky = sky.AddComponent<MeshRenderer>();
        em.Sky.material = new Material();
        em.MapLight = new GameObject("Map Light").AddComponent<Light>();
        // Obj takes a local position; with no parent this places the cloud at (300, 20, 30) in the
        // world.
        var cloud = Obj("Cloud", null, 300, 20, 30);
        cloud.transform.rotation = Quaternion.Euler(0, 90, 0);
        em.Cloud = cloud.AddComponent<Cloud>();
        em.Cloud.speed = 30;
        // Nothing keeps a reference to the spinner; its Spin script turns it at speed 90.
        Obj("Spinner", null, 6, 14, -6).AddComponent<Spin>().speed = 90;

        // The player starts at (4.5, 2, -6) and is tagged Player.
        var player = gm.Player = Obj("Player", null, 4.5f, 2, -6);
        player.tag = "Player";
        // OptionManager and GameManager hold the same PlayerController.
        var pc = om.PC = gm.PC = player.AddComponent<PlayerController>();
        pc.GM = gm;
        pc.UIM = uim;
        player.AddComponent<MeshRenderer>();
        player.AddComponent<BoxCollider>();
        // The player's Animator gets the two kick clips and WIdle.
        player.AddComponent<Animator>().clips.AddRange(KickClips());
        pc.BGM = player.AddComponent<AudioSource>();
        // The music is started while the scene is built, so the first screen shows the music as
        // on.
        pc.BGM.Play();
        pc.KickEffectSound = player.AddComponent<AudioSource>();
        pc.CoinEffectSound = player.AddComponent<AudioSource>();
        // Weapon is a child at the player's origin. Its 3.2-wide trigger box starts disabled, and
        // the kick clips call ToggleCollider at 0.05 s and 0.15 s.
        pc.Weapon = Obj("Weapon", player.transform);
        pc.Weapon.tag = "Weapon";
        var weapon = pc.Weapon.AddComponent<BoxCollider>();
        weapon.isTrigger = true;
        weapon.enabled = false;
        weapon.size = new Vector3(3.2f, 0.5f, 0.5f);
        // The ground is a 10 by 10 box at y 1, under the player.
        Obj("Ground", null, 6, 1, -6).AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        gm.ParentPillar = new GameObject("Pillars");
        // These pillars are prefabs, so they stay outside the scene: Find, FindObjectOfType and
        // the frame loop ignore them until they are cloned.
        gm.WhitePillar = Pillar("White Pillar");
        gm.BlackPillar = Pillar("Black Pillar");

        // Program.Screen prints the tree under this Canvas.
        var canvas = new GameObject("Canvas").transform;
        var main = Panel("MainMenu", canvas);
        var mui = gm.MUI = main.gameObject.AddComponent<MainUI>();
        // Each (seconds, name) pair names a method the clip calls at that time; the start clip
        // calls StartClipAnim when its half second ends.
        main.gameObject.AddComponent<Animation>().clips.AddRange(new[] {
            new AnimationClip("UI_Main_Menu_Start", 0.5f, (0.5f, "StartClipAnim")), new AnimationClip("UI_Main_Menu_Arrow", 1) });
        gm.VerText = Label("Version", main.transform);
        lm.MainBestScoreText = Label("Best", main.transform);
        mui.SettingButton = Button("settings", main.transform, uim.OpenSettingPanel);
        Button("leaderboard", main.transform, board.OnShowLeaderBoard);
        Button("website", main.transform, () => uim.OnWebsite("https://example.com"));

        // GameMenu and GameUI are the same panel Image.
        var game = uim.GameMenu = mui.GameUI = Panel("GameMenu", canvas);
        var gui = gm.GUI = mui.GUI = game.gameObject.AddComponent<GameUI>();
        gui.MUI = mui;
        game.gameObject.AddComponent<Animation>().clips.Add(new AnimationClip("UI_Game_Menu_End", 0.5f));
        gm.CountText = Label("Count", game.transform);
        // The HP bar is a plain Image; Program.Screen reads its fillAmount.
        gm.HPbar = Panel("HP", game.transform);
        Button("pause", game.transform, uim.OpenPausePanel);
        var level = uim.LevelText = lm.LevelText = Label("Level", game.transform);
        // The level label starts hidden. Its 1-second clip calls LevelUpEnd at its end.
        level.gameObject.SetActive(false);
        level.gameObject.AddComponent<LevelUpUI>();
        level.gameObject.AddComponent<Animation>().clips.Add(new AnimationClip("UI_Level_Up", 1, (1f, "LevelUpEnd")));

        // Each array has two slots: 0 for the setting panel and 1 for the pause panel, filled by
        // Options.
        om.MusicIcon = new Image[2];
        om.SFXIcon = new Image[2];
        lm.MusicText = new Text[2];
        lm.SFXText = new Text[2];
        var setting = uim.SettingPanel = mui.SettingUI = Panel("SettingPanel", canvas);
        lm.SettingText = Label("Title", setting.transform);
        Options(setting.transform, 0, om, lm);
        // The language button also carries the flag Image, with its label as a child.
        om.LanguageIcon = Button("language", setting.transform, om.LanguageNumberToggle).gameObject.AddComponent<Image>();
        lm.LanguageText = Label("Label", om.LanguageIcon.transform);
        Button("close", setting.transform, uim.CloseSettingPanel);
        Button("quit", setting.transform, exit.Quit);

        var pause = uim.PausePanel = mui.PauseUI = Panel("PausePanel", canvas);
        lm.PauseText = Label("Title", pause.transform);
        Options(pause.transform, 1, om, lm);
        Button("resume", pause.transform, uim.ClosePausePanel);
        // The home label sits under the pause panel's home button; the over panel's home button
        // below has no label.
        lm.HomeText = Label("Label", Button("home", pause.transform, gm.ReloadScene).transform);

        var over = uim.OverPanel = mui.OverUI = Panel("OverPanel", canvas);
        lm.OverText = Label("Title", over.transform);
        lm.ScoreText = Label("Score", over.transform);
        lm.BestScoreText = Label("Best", over.transform);
        lm.CoinText = Label("Coin", over.transform);
        Button("home", over.transform, gm.ReloadScene);
        gm.SGLeft = Panel("SGLeft", canvas).gameObject;
        gm.SGRight = Panel("SGRight", canvas).gameObject;
        // SGLeft and SGRight start hidden.
        gm.SGLeft.SetActive(false);
        gm.SGRight.SetActive(false);

        // In the sprite pairs index 0 is off and 1 is on. In the string pairs index 0 holds the
        // English text and 1 the Korean.
        om.MusicIcons = Sprites("music_off", "music_on");
        om.SFXIcons = Sprites("sfx_off", "sfx_on");
        om.LanguageIcons = Sprites("flag_en", "flag_ko");
        lm.SettingStr = new[] { "Settings", "설정" };
        lm.PauseStr = new[] { "Pause", "일시정지" };
        lm.MusicStr = new[] { "Music", "배경음" };
        lm.SFXStr = new[] { "SFX", "효과음" };
        lm.LanguageStr = new[] { "English", "한국어" };
        lm.HomeStr = new[] { "Home", "홈" };
        lm.OverStr = new[] { "Game Over", "게임 오버" };
        lm.ScoreStr = new[] { "Score", "점수" };
        lm.BestScoreStr = new[] { "Best", "최고 점수" };
        lm.CoinStr = new[] { "Coin", "코인" };
        lm.LevelStr = new[] { " Level", " 레벨" };
    }

    /// <summary>
    /// The buttons team0 and team1 pass 0 or 1 to SeletTeam. Host, client and stop sit on the
    /// Canvas itself, not in the Lobby panel, and stop starts hidden.
    /// </summary>
    public static void Lobby()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var team = new GameObject("SelectTeam").AddComponent<SelectTeam>();
        var net = new GameObject("NetworkManager").AddComponent<CustomNetworkManager>();
        var canvas = new GameObject("Canvas").transform;
        net.Image_LobbyUI = Panel("Lobby", canvas).gameObject;
        Button("team0", net.Image_LobbyUI.transform, () => team.SeletTeam(0));
        Button("team1", net.Image_LobbyUI.transform, () => team.SeletTeam(1));
        net.Button_Host = Button("host", canvas, net.OpenHost).gameObject;
        net.Button_Client = Button("client", canvas, net.ConnectClientToServer).gameObject;
        net.Button_Stop = Button("stop", canvas, net.StopGame).gameObject;
        net.Button_Stop.SetActive(false);

        // The network player is a prefab outside the scene. Its NetworkAnimator drives the
        // prefab's own Animator.
        var prefab = net.playerPrefab = new GameObject("NetworkPlayer") { prefab = true };
        var player = prefab.AddComponent<NetworkPlayer>();
        var anim = prefab.AddComponent<Animator>();
        anim.clips.AddRange(KickClips());
        player.NetAnim = prefab.AddComponent<NetworkAnimator>();
        player.NetAnim.animator = anim;
        player.BGM = prefab.AddComponent<AudioSource>();
        player.Effect = prefab.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Each kick lasts 0.25 s: StartKick at 0, then ToggleCollider at 0.05 s and 0.15 s, which
    /// leaves the weapon active for 0.1 s, then ResetKick at 0.25 s. Each call makes new clips, so
    /// Player and NetworkPlayer share none.
    /// </summary>
    static AnimationClip[] KickClips() => new[] { "WLKick", "WRKick" }
        .Select(n => new AnimationClip(n, 0.25f, (0, "StartKick"), (0.05f, "ToggleCollider"), (0.15f, "ToggleCollider"), (0.25f, "ResetKick")))
        .Append(new AnimationClip("WIdle", 1)).ToArray();

    /// <summary>A pillar prefab: a solid box that falls, with a stick, coin and potion on each side.</summary>
    static GameObject Pillar(string name)
    {
        var pillar = new GameObject(name) { prefab = true };
        pillar.AddComponent<Pilar>();
        // Only y is left free, so the pillar falls straight down without sliding or tipping.
        pillar.AddComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        pillar.AddComponent<BoxCollider>();
        // Right items sit at x 1.5 and left items at -1.5, relative to the pillar.
        foreach (var (side, x) in new[] { ("Right", 1.5f), ("Left", -1.5f) })
        {
            // Only sticks get a script. Coins and potions are known only by their tags, Coin and
            // HP Portion.
            Item(pillar, side + " Stick", "Untagged", x).AddComponent<Stick>();
            Item(pillar, side + " Coin", "Coin", x);
            Item(pillar, side + " HP Portion", "HP Portion", x);
        }
        return pillar;
    }

    /// <summary>
    /// Every item starts hidden, with a 1 × 0.8 × 1 trigger box. Program.Item finds them by these
    /// names.
    /// </summary>
    static GameObject Item(GameObject pillar, string name, string tag, float x)
    {
        var item = Obj(name, pillar.transform, x);
        item.tag = tag;
        item.SetActive(false);
        var box = item.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 0.8f, 1);
        return item;
    }

    /// <summary>
    /// i picks the slot in the four icon and text arrays: 0 for the setting panel, 1 for the pause
    /// panel.
    /// </summary>
    static void Options(Transform panel, int i, OptionManager om, LanguageManager lm)
    {
        om.MusicIcon[i] = Button("music", panel, om.MusicToggle).gameObject.AddComponent<Image>();
        lm.MusicText[i] = Label("Label", om.MusicIcon[i].transform);
        om.SFXIcon[i] = Button("sfx", panel, om.SFXToggle).gameObject.AddComponent<Image>();
        lm.SFXText[i] = Label("Label", om.SFXIcon[i].transform);
    }

    /// <summary>
    /// SetParent comes before localPosition, so x, y and z are relative to the parent; with a null
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Image Panel(string name, Transform parent) => Obj(name, parent).AddComponent<Image>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// onClick is a plain Action here, called directly by Program.Click.
    /// </summary>
    static Button Button(string name, Transform parent, Action onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    /// <summary>
    /// These sprites carry only a name, which Program.Screen prints.
    /// </summary>
    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();
}
