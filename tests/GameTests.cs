/*
 * Drives the game's scenes through Program.Start, Program.Run and Program.Command, and checks the
 * managers' public fields and what the game prints. xUnit builds a new GameTests for each test, so
 * the constructor resets the shared static state first: a fresh prefs file, a fixed random seed,
 * no active social platform and no shown banners. Helpers read the tower bottom-up by height,
 * fetch a pillar's named child and clear sticks, so the outcome of a kick is known in advance.
 * Tests that check saved data set PlayerPrefs.path to the same file again and start InGame a
 * second time.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the game does, through the example's scenes and the stand-in's frame loop.</summary>
public class GameTests
{
    /// <summary>
    /// Path.GetTempFileName creates a new empty file with a unique name, so nothing one test saves
    /// is read by another.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public GameTests()
    {
        PlayerPrefs.path = prefs;
        // A fixed seed makes the game's random draws repeat the same way on every run.
        UnityEngine.Random.InitState(7);
        Social.Active = null;
        BannerView.Shown.Clear();
    }

    /// <summary>
    /// Gives null when no live object has that type, which the Loading test relies on before InGame
    /// opens.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Each call loads InGame afresh, and calling it a second time in one test is how saved values
    /// are read back.
    /// </summary>
    static GameManager StartGame()
    {
        Program.Start("InGame");
        return Find<GameManager>();
    }

    /// <summary>
    /// Sorted by height, so index 0 is the bottom pillar, the one the next arrow kicks.
    /// </summary>
    static GameObject[] Tower(GameManager gm) => gm.PillarList.OrderBy(p => p.transform.position.y).ToArray();
    /// <summary>
    /// Transform.Find looks the name up among the pillar's children.
    /// </summary>
    static GameObject Part(GameObject pillar, string name) => pillar.transform.Find(name).gameObject;

    /// <summary>Takes the sticks off the lowest pillars, so that a test's kicks meet only what it puts there.</summary>
    static void ClearSticks(GameManager gm, int count)
    {
        // Take(count) covers only the count lowest pillars, and any coins or potions on them are
        // left as they are.
        foreach (var p in Tower(gm).Take(count))
        {
            Part(p, "Left Stick").SetActive(false);
            Part(p, "Right Stick").SetActive(false);
        }
    }

    static StringWriter Output()
    {
        var output = new StringWriter();
        // The redirect stays for the rest of the test, and a second call starts an empty capture,
        // which the leaderboard test uses to read only the second report.
        System.Console.SetOut(output);
        return output;
    }

    [Fact]
    public void Loading_fades_out_after_3_seconds_and_opens_InGame_at_4()
    {
        // The Run times add up to 2.8, 3.1, 3.9 and 4.0 seconds, so the fade must start between
        // 2.8 and 3.1 and InGame must appear between 3.9 and 4.0.
        Program.Start("Loading");
        var fade = GameObject.Find("Fade").GetComponent<Animation>();
        Program.Run(2.8f);
        Assert.False(fade.isPlaying);
        Program.Run(0.3f);
        Assert.Equal("FadeOut", fade.current.name);
        Program.Run(0.8f);
        Assert.Null(Find<GameManager>());
        Program.Run(0.1f);
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void InGame_stacks_the_tower_and_the_first_arrow_shows_the_game_menu()
    {
        var gm = StartGame();
        var tower = Tower(gm);
        // Side gives 1 for a right stick, 2 for a left one and 0 for none; a pillar with both
        // sticks would count as right.
        int Side(GameObject p) => Part(p, "Right Stick").activeSelf ? 1 : Part(p, "Left Stick").activeSelf ? 2 : 0;
        Assert.Equal(gm.MaxPillar, tower.Length);
        for (int i = 0; i < tower.Length; i++)
        {
            // From the bottom, even indices are White pillars and odd ones Black.
            Assert.StartsWith(i % 2 == 0 ? "White" : "Black", tower[i].name);
            // After a stick comes an empty pillar or one with its stick on the same side.
            if (i > 0 && Side(tower[i - 1]) != 0) Assert.Contains(Side(tower[i]), new[] { 0, Side(tower[i - 1]) });
        }
        Assert.True(Enumerable.Range(0, 6).All(i => !tower[0].transform.GetChild(i).gameObject.activeSelf));
        Assert.Contains(tower, p => Side(p) != 0);
        Assert.Equal("v1.0", gm.VerText.text);

        Program.Command("left");
        Assert.True(gm.UIM.GameMenu.gameObject.activeSelf);
        Assert.False(gm.MUI.SettingButton.interactable);
        Assert.False(gm.MUI.gameObject.activeSelf);
    }

    [Fact]
    public void An_arrow_kicks_the_bottom_pillar_away_and_it_comes_back_on_top()
    {
        var gm = StartGame();
        ClearSticks(gm, 2);
        var bottom = Tower(gm)[0];
        // With two pillars cleared, neither the kicked pillar nor the one that drops to the bottom
        // carries a stick, so this kick scores and counts once.
        Program.Command("right");
        Assert.Equal((gm.KickScorePlus, 1), (gm.Score, gm.LifeCount));
        Assert.True(bottom.transform.position.x > 6);
        // The rest of the tower has already dropped within this one command, and its lowest pillar
        // sits at y 2 to three decimal places.
        Assert.Equal(2, Tower(gm).Where(p => p != bottom).Min(p => p.transform.position.y), 3);
        Program.Run(1);
        Assert.Equal(new Vector3(6, 11, -6), bottom.transform.position);
    }

    [Fact]
    public void A_second_arrow_is_refused_until_the_kick_clip_resets()
    {
        var gm = StartGame();
        ClearSticks(gm, 3);
        // The left press comes 0.1 s after the right one, while the first kick's clip still plays.
        Input.Press(KeyCode.RightArrow);
        Program.Run(0.1f);
        Input.Press(KeyCode.LeftArrow);
        Program.Run(0.5f);
        // Only the first press counted, so LifeCount is 1 and the player is still at
        // PC.LeftPosition.
        Assert.Equal(1, gm.LifeCount);
        Assert.Equal(gm.PC.LeftPosition, gm.Player.transform.position.x);
    }

    [Fact]
    public void The_gauge_drains_and_each_LifeCounts_kicks_raise_the_level()
    {
        var gm = StartGame();
        // Six clear pillars cover the five kicks plus the pillar that drops to the bottom after
        // the fifth.
        ClearSticks(gm, 6);
        for (int i = 0; i < 5; i++) Program.Command("right");
        // Five kicks reach level 2, and the light's red falls below the 0.59 that the sky test
        // reads at the start.
        Assert.Equal("2 Level", gm.UIM.LevelText.text);
        Assert.True(gm.UIM.LevelText.gameObject.activeSelf);
        Assert.True(gm.PC.BGM.pitch > 1);
        Assert.True(gm.EM.MapLight.color.r < 0.59f);

        float life = gm.LifeGauge;
        // One second drains mValue from the gauge, checked to one decimal place, hides the level
        // text and keeps the bar at LifeGauge / MaxLife.
        Program.Command("wait 1");
        Assert.False(gm.UIM.LevelText.gameObject.activeSelf);
        Assert.Equal(life - gm.mValue, gm.LifeGauge, 1);
        Assert.Equal(gm.LifeGauge / gm.MaxLife, gm.HPbar.fillAmount, 3);
        Assert.Equal("5", gm.CountText.text);
        // From ItemLevel on, the next pillar to come back on top carries a coin or a potion.
        Assert.Contains(Tower(gm), p => new[] { "Coin", "HP Portion" }.Any(item => Part(p, "Left " + item).activeSelf || Part(p, "Right " + item).activeSelf));
    }

    [Fact]
    public void A_coin_or_potion_coming_down_on_the_players_side_is_picked_up()
    {
        var gm = StartGame();
        // The coin sits on the second pillar and the potion on the third, both on the left, so
        // each of the two right kicks brings one of them down.
        ClearSticks(gm, 3);
        var tower = Tower(gm);
        Part(tower[1], "Left Coin").SetActive(true);
        Part(tower[2], "Left HP Portion").SetActive(true);
        Program.Command("right");
        // The first kick adds KickScorePlus plus CoinScorePlus, and one coin.
        Assert.Equal((gm.KickScorePlus + gm.CoinScorePlus, 1), (gm.Score, gm.Coin));
        Assert.False(Part(tower[1], "Left Coin").activeSelf);

        gm.LifeGauge = 5;
        Program.Command("right");
        // The bounds work out to 9.9 and 15.1, that is 5 + 1 + 5 − 1.1 and 5 + 1 + 10 − 0.9.
        Assert.InRange(gm.LifeGauge, 5 + 1 + 5 - 1.1f, 5 + 1 + 10 - 0.9f);
        Assert.False(Part(tower[2], "Left HP Portion").activeSelf);
    }

    [Fact]
    public void A_stick_on_the_players_side_ends_the_game_and_saves_a_beaten_best()
    {
        var gm = StartGame();
        ClearSticks(gm, 2);
        // A left stick on the pillar that drops to the bottom ends the game on the first right
        // kick.
        Part(Tower(gm)[1], "Left Stick").SetActive(true);
        Program.Command("right");
        Assert.True(gm.UIM.OverPanel.gameObject.activeSelf);
        Assert.True(gm.SGRight.activeSelf);
        Assert.False(gm.SGLeft.activeSelf);
        Assert.False(gm.PC.BGM.isPlaying);
        Assert.True(gm.GameOverEffectSound.isPlaying);
        // The cast applies before the multiplication, so only whole seconds of LifeTime count: 0.4
        // s adds 0 and 2.7 s adds 20.
        Assert.Equal(gm.KickScorePlus + (int)gm.LifeTime * 10, gm.Score);
        // This test's prefs file starts empty, so the final score is saved as the best.
        Assert.Equal(gm.Score, PlayerPrefs.GetInt("Data_BestScore"));

        // Arrows after game over are ignored, so LifeCount stays 1.
        Program.Command("left");
        Assert.Equal(1, gm.LifeCount);
    }

    [Fact]
    public void An_empty_gauge_ends_the_game_and_keeps_a_higher_best()
    {
        // This is written before the scene starts, so InGame reads 500 as the best.
        PlayerPrefs.SetInt("Data_BestScore", 500);
        var gm = StartGame();
        ClearSticks(gm, 2);
        // A gauge of 1 runs out during the following second of waiting.
        gm.LifeGauge = 1;
        Program.Command("right");
        Program.Command("wait 1");
        Assert.True(gm.UIM.OverPanel.gameObject.activeSelf);
        Assert.True(gm.Score < 500);
        Assert.Equal(500, PlayerPrefs.GetInt("Data_BestScore"));
    }

    [Fact]
    public void R_reloads_InGame_with_time_running_again()
    {
        var gm = StartGame();
        Program.Command("right");
        Program.Command("pause");
        Assert.Equal(0, Time.timeScale);
        // r loads InGame again, which sets timeScale back to 1 and gives a new GameManager that
        // has not had its first tap.
        Program.Command("r");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(gm, Find<GameManager>());
        Assert.False(Find<GameManager>().PC.StartTap);
    }

    [Fact]
    public void The_best_score_and_coins_are_read_back_at_the_next_start()
    {
        var gm = StartGame();
        // The second pillar carries a coin and the third a stick, so the first kick collects the
        // coin and the second ends the game and saves.
        ClearSticks(gm, 3);
        Part(Tower(gm)[1], "Left Coin").SetActive(true);
        Part(Tower(gm)[2], "Left Stick").SetActive(true);
        Program.Command("right");
        Program.Command("right");
        int best = gm.Score;

        // Pointing PlayerPrefs at the same file again before the restart lets the new scene read
        // what the first game wrote.
        PlayerPrefs.path = prefs;
        gm = StartGame();
        Assert.Equal((best, 1), (gm.BestScore, gm.pCoin));
        // The main screen's best text is "Best", a newline and then the score.
        Assert.Equal("Best\n" + best, Find<LanguageManager>().MainBestScoreText.text);
    }

    [Fact]
    public void Options_switch_icons_volumes_and_labels_and_are_read_back()
    {
        var gm = StartGame();
        // Settings opens the panel, then music, sfx and language are each pressed once.
        foreach (var button in new[] { "settings", "music", "sfx", "language" }) Program.Command(button);
        var om = Find<OptionManager>();
        var lm = Find<LanguageManager>();
        Assert.Equal("music_off", om.MusicIcon[1].sprite.name);
        Assert.Equal("sfx_off", om.SFXIcon[0].sprite.name);
        Assert.Equal((0f, 0f), (gm.PC.BGM.volume, gm.GameOverEffectSound.volume));
        // The labels have switched to the second language.
        Assert.Equal("설정", lm.SettingText.text);
        Assert.StartsWith("최고 점수", lm.MainBestScoreText.text);

        // Reading the same file again checks that all three options were saved, not only applied.
        PlayerPrefs.path = prefs;
        StartGame();
        om = Find<OptionManager>();
        Assert.Equal((false, false, 1), (om.ToggleMusic, om.ToggleSFX, om.LanguageNumber));
        Assert.Equal("배경음", Find<LanguageManager>().MusicText[1].text);
    }

    [Fact]
    public void Panels_open_and_close_and_pause_stops_time_and_keys()
    {
        var gm = StartGame();
        var output = Output();
        // The website command writes its link to the console.
        Program.Command("website");
        Assert.Contains("https://example.com", output.ToString());
        Program.Command("settings");
        // While the settings panel is open, an arrow does not start play, so StartTap stays false.
        Program.Command("right");
        Assert.False(gm.PC.StartTap);
        Program.Command("close");
        Assert.False(gm.UIM.SettingPanel.gameObject.activeSelf);

        ClearSticks(gm, 3);
        Program.Command("right");
        Program.Command("pause");
        float life = gm.LifeGauge;
        // While paused, an arrow and a second of waiting change nothing: the time scale stays 0,
        // the gauge keeps its value and LifeCount stays 1.
        Program.Command("left");
        Program.Command("wait 1");
        Assert.Equal((0f, life, 1), (Time.timeScale, gm.LifeGauge, gm.LifeCount));
        Program.Command("resume");
        Assert.True(gm.LifeGauge < life);
        Assert.False(gm.UIM.PausePanel.gameObject.activeSelf);
    }

    [Fact]
    public void The_leaderboard_shows_the_reported_best_and_a_failed_report_shows_nothing()
    {
        // The saved best of 120 is what gets reported, so the printed board shows 120.
        PlayerPrefs.SetInt("Data_BestScore", 120);
        StartGame();
        var output = Output();
        Program.Command("leaderboard");
        Assert.Contains("Leaderboard best_score: local player 120", output.ToString());

        // An empty leaderboard id makes ReportScore call back with false, and the test expects
        // only the failure line, with Trim dropping the newline.
        Find<BestScoreSystem>().leaderboard_id = "";
        output = Output();
        Program.Command("leaderboard");
        Assert.Equal("Update Score Fail.", output.ToString().Trim());
    }

    [Fact]
    public void One_escape_rearms_after_6_seconds_and_two_quit_without_the_leaderboard()
    {
        StartGame();
        // The first escape arms a quit that lapses after 6 seconds, so the next escape only arms
        // it again and the one after that quits.
        Program.Command("esc");
        Program.Command("wait 6");
        Program.Command("esc");
        Assert.True(Application.isPlaying);
        Program.Command("esc");
        Assert.False(Application.isPlaying);
        // No banner was shown on the way out, and the EventSystem is gone, so clicks no longer
        // reach any button.
        Assert.Empty(BannerView.Shown);
        Assert.Null(Find<EventSystem>());
    }

    [Fact]
    public void Escape_twice_after_the_leaderboard_signs_out_and_quits()
    {
        StartGame();
        // Quitting after the leaderboard has been used also signs the player out.
        Program.Command("leaderboard");
        Program.Command("esc");
        Program.Command("esc");
        Assert.False(Application.isPlaying);
        Assert.False(PlayGamesPlatform.Instance.authenticated);
    }

    [Fact]
    public void The_sky_scrolls_and_turns_and_the_clouds_drift_wrap_and_hide()
    {
        var gm = StartGame();
        var em = gm.EM;
        var cloud = em.Cloud.transform;
        // After one second, the texture's x offset equals em.offset and the light's red is 0.59.
        Program.Command("wait 1");
        Assert.Equal(em.offset, em.Sky.material.mainTextureOffset.x);
        Assert.Equal(0.59f, em.MapLight.color.r, 3);
        Assert.True(cloud.position.x < 0);
        Assert.False(em.Cloud.Hide);
        // Sky and Spin have both turned away from the identity rotation.
        Assert.NotEqual(Quaternion.identity, Find<Sky>().transform.rotation);
        Assert.NotEqual(Quaternion.identity, Find<Spin>().transform.rotation);

        em.offset = 0.5f;
        float x = cloud.position.x;
        Program.Command("wait 1");
        Assert.True(em.Cloud.Hide);
        Assert.Equal(0.5f, em.Sky.material.mainTextureOffset.x);
        // The cloud moves by speed within that one second, checked to one decimal place, so speed
        // is a distance per second.
        Assert.Equal(x + em.Cloud.speed, cloud.position.x, 1);
    }

    [Fact]
    public void Lobby_players_stand_at_their_team_spots_and_stop_brings_the_lobby_back()
    {
        Program.Start("Lobby");
        // team1 picks a team, host spawns the local player through the manager, and left puts that
        // player at x -1.
        foreach (var button in new[] { "team1", "host", "left" }) Program.Command(button);
        var player = Find<NetworkPlayer>();
        Assert.True(player.isLocalPlayer);
        // SyncPos follows the local player's position, so both x values are -1.
        Assert.Equal((-1f, -1f), (player.transform.position.x, player.SyncPos.x));
        // GameObject.Find no longer finds the Lobby object once play has started.
        Assert.Null(GameObject.Find("Lobby"));
        Program.Command("right");
        Assert.Equal(-4, player.transform.position.x);
        // A kick while the last one still plays is refused until its ResetKick.
        Input.Press(KeyCode.LeftArrow);
        Program.Run(0.1f);
        Input.Press(KeyCode.RightArrow);
        Program.Run(0.1f);
        Assert.Equal(-1, player.transform.position.x);

        // Another player's object spawns here: it keeps its own team and the spot its owner sends.
        var remote = Object.Instantiate(Find<CustomNetworkManager>().playerPrefab, new Vector3(), Quaternion.identity).GetComponent<NetworkPlayer>();
        remote.SyncPos = new Vector3(1, 2, -6);
        Program.Run(0.1f);
        // It keeps team 0 while the local player is on team 1, its x takes the 1 from SyncPos, and
        // the local player stays at -1.
        Assert.Equal((0, 1f, -1f), (remote.iTeamNum, remote.transform.position.x, player.transform.position.x));
        Object.Destroy(remote.gameObject);

        // stop ends the session, which destroys the local player and brings back the host button.
        Program.Command("stop");
        Assert.Null(Find<NetworkPlayer>());
        Assert.NotNull(GameObject.Find("host"));
        Program.Command("team0");
        Program.Command("client");
        // As a team 0 client, the player stands at x 1.
        Assert.Equal(1, Find<NetworkPlayer>().transform.position.x);
    }
}
