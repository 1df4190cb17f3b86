// The host's part: registers the scenes, runs frames from the typed commands and prints the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// One frame is a sixtieth of a second, so Run turns 0.5 s into 30 frames.
    /// </summary>
    const float Step = 1f / 60;

    public static void Main(string[] args)
    {
        // The path is set before any scene loads. Setting it drops the cached values, so prefs are
        // read from this file in the user's home folder on first use.
        PlayerPrefs.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".kick-tower-prefs");
        // With no argument the game starts at the Loading scene.
        Start(args.Length > 0 ? args[0] : "Loading");
        Console.WriteLine(Screen());
        string line;
        // The loop stops at the end of input or once a frame has cleared isPlaying through
        // Application.Quit. The check comes before ReadLine, so no line is read after a quit.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Command(line.Trim());
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// The builders are registered before LoadScene, because the scene name is looked up among
    /// them. The closing Run(0.1f) is 6 frames, which gives the new scene's scripts their Awake and
    /// Start before the first screen is printed.
    /// </summary>
    public static void Start(string scene)
    {
        SceneManager.builders["Loading"] = Scenes.Loading;
        SceneManager.builders["InGame"] = Scenes.InGame;
        SceneManager.builders["Lobby"] = Scenes.Lobby;
        // Start puts back isPlaying and timeScale, so it can be called again after a quit or after
        // the game changed the time scale.
        Application.isPlaying = true;
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Run(0.1f);
    }

    /// <summary>One key press or click in the next frame, then half a second of game time (or the wait).</summary>
    public static void Command(string command)
    {
        var words = command.Split(' ');
        switch (words[0])
        {
            case "left": Input.Press(KeyCode.LeftArrow); break;
            case "right": Input.Press(KeyCode.RightArrow); break;
            case "esc": Input.Press(KeyCode.Escape); break;
            case "r": Input.Press(KeyCode.R); break;
            // "wait" returns here, so it skips the extra half second the other commands get. The
            // invariant culture makes "1.5" parse the same on every locale.
            case "wait": Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
            // Any word that is not a key name is taken as the name of a button to click.
            default: Click(words[0]); break;
        }
        // Engine.Frame releases the keys at the end of the first of these 30 frames, so a press
        // lasts exactly one frame.
        Run(0.5f);
    }

    public static void Run(float seconds)
    {
        // The frame count is rounded: 0.5 s gives 30 frames and 0.01 s gives 0.6, so 1 frame. The
        // loop also ends early as soon as a frame quits the app.
        for (int i = 0; i < Math.Round(seconds / Step) && Application.isPlaying; i++) Engine.Frame(Step);
    }

    /// <summary>Touch reaches an active, interactable button only while the EventSystem is on.</summary>
    static void Click(string name)
    {
        // Find only sees active objects in the scene, and the null-conditional covers a missing
        // one. The implicit bool of Object then treats a destroyed Button like a missing one.
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (button && button.interactable && Object.FindObjectOfType<EventSystem>()) button.onClick();
        else Console.WriteLine($"(no button '{name}' to press)");
    }

    public static string Screen()
    {
        var s = new StringBuilder();
        var canvas = GameObject.Find("Canvas");
        if (canvas) Tree(canvas.transform, 0, s);
        var gm = Object.FindObjectOfType<GameManager>();
        if (gm)
        {
            // The bar is fillAmount times 20, truncated and padded to 20 cells. For example, 0.57
            // gives 11 '#' and 9 blanks, then the gauge, such as 11.4/20.
            s.AppendLine($"HP [{new string('#', (int)(gm.HPbar.fillAmount * 20)).PadRight(20)}] {gm.LifeGauge:0.0}/{gm.MaxLife}");
            // Pillars are listed highest first, so the printout reads like the tower. The letter
            // in brackets is the first letter of the pillar's name, e.g. W for a pillar named
            // White Pillar.
            foreach (var p in gm.PillarList.OrderByDescending(p => p.transform.position.y))
                s.AppendLine($"  {Item(p, "Left")} [{p.name[0]}] {Item(p, "Right")}   y {p.transform.position.y:0.0}{(p.GetComponent<Pilar>().OverLock ? " kicked" : "")}");
            // The x is compared exactly with LeftPosition, so any other x, even a near one, is
            // reported as right.
            var side = gm.Player.transform.position.x == gm.PC.LeftPosition ? "left" : "right";
            s.AppendLine(gm.Player.activeSelf ? $"Player on the {side}" : "Player gone");
            var em = gm.EM;
            // For a turn of θ about one axis, w is cos(θ/2). So acos(w)·360/π gives θ in degrees:
            // w of 0.707 gives π/4, which prints 90. The sign and the axis are not shown.
            s.AppendLine($"Sky offset {em.Sky.material.mainTextureOffset.x:0.00}, light {em.MapLight.color.r:0.00}, cloud x {em.Cloud.transform.position.x:0}{(em.Cloud.Hide ? " hidden" : "")}, sky turned {Math.Acos(em.Sky.transform.rotation.w) * 360 / Math.PI:0} deg");
            s.AppendLine($"Music {(gm.PC.BGM.isPlaying ? "on" : "off")} vol {gm.PC.BGM.volume} pitch {gm.PC.BGM.pitch:0.000}, SFX vol {gm.PC.KickEffectSound.volume}");
        }
        var team = Object.FindObjectOfType<SelectTeam>();
        if (team) s.AppendLine($"Team {team.iTeamNum} picked");
        var player = Object.FindObjectOfType<NetworkPlayer>();
        if (player) s.AppendLine($"Player of team {player.iTeamNum} at x {player.transform.position.x}{(player.isLocalPlayer ? " (local)" : "")}");
        // A banner counts as shown from LoadAd until Destroy removes it from the list.
        if (BannerView.Shown.Count > 0) s.AppendLine("[banner ad]");
        return s.ToString();
    }

    /// <summary>
    /// Stick wins over coin, and coin wins over potion, when more than one is active. This relies
    /// on each side having all three children, as Scenes.Pillar builds them.
    /// </summary>
    static string Item(GameObject pillar, string side) =>
        pillar.transform.Find(side + " Stick").gameObject.activeSelf ? "==" :
        pillar.transform.Find(side + " Coin").gameObject.activeSelf ? "$ " :
        pillar.transform.Find(side + " HP Portion").gameObject.activeSelf ? "+ " : "  ";

    /// <summary>The active UI: panels, texts, icons, locked buttons and the clip each plays.</summary>
    static void Tree(Transform t, int depth, StringBuilder s)
    {
        var go = t.gameObject;
        // An inactive object hides its whole subtree, including children that are themselves
        // active.
        if (!go.activeSelf) return;
        s.Append(new string(' ', depth * 2)).Append(go.name);
        var text = go.GetComponent<Text>();
        var image = go.GetComponent<Image>();
        var button = go.GetComponent<Button>();
        var clips = go.GetComponent<Animation>();
        // Newlines are flattened so that each object stays on one output line.
        if (text) s.Append(": ").Append(text.text.Replace("\n", " "));
        if (image && image.sprite) s.Append($" ({image.sprite.name})");
        if (button && !button.interactable) s.Append(" (locked)");
        if (clips && clips.isPlaying) s.Append($" <{clips.current.name}>");
        s.AppendLine();
        for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1, s);
    }
}
