/*
 * Plays whole games headlessly by passing command strings to Program.Run, then checks UI text,
 * prefs, transforms, time scale and captured console output. Begin starts the program and captures
 * Console.Out, so Debug.Log lines can be counted. Each test then chains commands with R and
 * asserts between them, so the asserts depend on the seconds given in the wait commands. Each test
 * ends by requiring Engine.Errors to be empty.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OfflineTests
{
    /// <summary>
    /// Runs the commands one by one in the order given, so each command sees the state the earlier
    /// ones left.
    /// </summary>
    static void R(params string[] cs) { foreach (var c in cs) Program.Run(c); }

    /// <summary>
    /// Program.Start runs before the redirect, so its own output is not in the returned writer,
    /// while Debug.Log lines are captured from here on.
    /// </summary>
    static StringWriter Begin()
    {
        Program.Start();
        var o = new StringWriter();
        Console.SetOut(o);
        R("wait 5", "UIManager OnPlayButtonClicked");
        return o;
    }

    /// <summary>
    /// Counts non-overlapping occurrences: text holding the marker twice splits into three pieces,
    /// giving 2.
    /// </summary>
    static int Count(StringWriter o, string s) => o.ToString().Split(s).Length - 1;

    [Fact]
    public void OfflineSetupRoundNextFoul()
    {
        var o = Begin();
        // These prefs are set before the mode is chosen, and the asserts below expect to find them
        // in the player's name, the sprite named "7" and the "+20 XP" label.
        PlayerPrefs.SetString("Name", "Chen");
        PlayerPrefs.SetInt("Flag", 7);
        PlayerPrefs.SetInt("Level", 20);
        var lp = UIManager.instance.LoadingPanel;
        R("SelectModePanel OnOfflineButtonClicked");
        Assert.True(lp.activeSelf);
        Assert.Equal("offline", PlayerPrefs.GetString("Mode"));
        var u = UIManager.instance;
        var me = GameController.instance.myPlayer;
        var tc = TrackController.instance;
        var bs = Off_GameController.Instance.allPlayers.Values.ToList();
        var en = bs.Where(b => b.playerType == PlayerType.Enemy).ToList();
        Assert.Equal("Chen", me.name);
        Assert.Equal(PlayerType.Player, me.GetComponent<BotControlScript>().playerType);
        Assert.Equal(8, en.Count);
        Assert.Equal(tc.points[0].transform.position, me.position);
        // The player stands on the first track point, and every other point holds an enemy.
        Assert.All(tc.points.Skip(1), p => Assert.Contains(en, b => b.transform.position == p.transform.position));
        Assert.Equal("7", me.GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.All(bs, b => Assert.NotNull(b.GetComponentInChildren<SpriteRenderer>().sprite));
        Assert.All(bs, b => Assert.Equal("+20 XP", b.GetComponentInChildren<TextMesh>().text));
        Assert.True(u.InGamePanel.activeSelf);
        // Each one-second wait moves the countdown on by one step while the player's first child
        // stays active.
        foreach (var t in new[] { "3", "2", "1", "Go!!!" })
        {
            Assert.Equal(t, u.countDownText.text);
            Assert.True(me.GetChild(0).gameObject.activeSelf);
            R("wait 1");
        }
        Assert.False(me.GetChild(0).gameObject.activeSelf);
        Assert.False(u.countDownText.gameObject.activeSelf);
        R("stick 0 1", "wait 0.75", "stick 0 0");
        Assert.Equal(me.position + new Vector3(0, 10, -10), Camera.main.transform.position);
        // After the move, no enemy is left on a track point, and every enemy is 12.6 to 13.6 units
        // from the origin.
        Assert.All(en, b => Assert.DoesNotContain(tc.points, p => p.transform.position == b.transform.position));
        Assert.All(en, b => Assert.InRange(b.transform.position.magnitude, 12.6f, 13.6f));
        R("wait 5.5");
        Assert.True(Camera.main.orthographicSize > 5);
        R("wait 1.5");
        Assert.Equal("Bella is Loser!", u.gameOverText.text);
        Assert.False(u.nextButton.gameObject.activeSelf);
        // The level pref goes from 20 to 30 after the round.
        Assert.Equal(30, PlayerPrefs.GetInt("Level"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.True(CoinManager.Instance.coinPopup.activeSelf);
        // Destroyed bots compare equal to null through Object's ==, so the filter keeps only the
        // live ones.
        Assert.All(bs.Where(b => b != null), b => Assert.Equal("+30 XP", b.GetComponentInChildren<TextMesh>().text));
        R("wait 2");
        Assert.True(u.nextButton.gameObject.activeSelf);
        R("UIManager OnNextButtonClicked");
        Assert.Equal(7, tc.chairs.Count);
        Assert.Equal("3", u.countDownText.text);
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.NotEqual(Color.white, me.GetChild(3).GetComponent<SkinnedMeshRenderer>().material.color);
        // With no stick input the Move In text counts down to 0, and one more second gives a foul.
        foreach (var t in new[] { "3", "2", "1", "0" })
        {
            R("wait 1");
            Assert.Equal("Move In " + t, u.MoveText.text);
        }
        R("wait 1");
        Assert.Equal("Foul!!!", u.gameOverText.text);
        Assert.Equal(1, Count(o, "[Ads] interstitial"));
        Assert.Contains("[Analytics] screen Main Screen", o.ToString());
        Assert.Contains("[Analytics] event Gameover/PlayerDead/Bella", o.ToString());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayWithAIWinsLastRound()
    {
        var o = Begin();
        R("GPGS TrySlientSignIn", "SelectModePanel OnOnlineButtonClicked");
        Assert.True(UIManager.instance.PlayPanel.activeSelf);
        // Removes seven entries from index 2 on and keeps the first two, which fits the single
        // chair asserted below.
        OfflineGameStart.Instance.players.RemoveRange(2, 7);
        R("UIManager PlayWithAI");
        var u = UIManager.instance;
        Assert.Equal("offline", PlayerPrefs.GetString("Mode"));
        Assert.Equal("3", u.countDownText.text);
        Assert.Single(TrackController.instance.chairs);
        R("wait 4", "stick 0 1", "wait 0.48", "stick 0 0", "wait 8");
        Assert.Equal("Alex is Winner!", u.gameOverText.text);
        Assert.True(u.replayButton.gameObject.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, Count(o, "[Ads] interstitial"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseLoseReplayLeaveMenu()
    {
        var o = Begin();
        R("SelectModePanel OnOfflineButtonClicked", "wait 4.5", "InGamePanel OnPauseButtonClicked");
        var u = UIManager.instance;
        var g = GameController.instance;
        var b = Off_GameController.Instance.allPlayers["Bella"];
        var p = b.transform.position;
        R("wait 2");
        // While the game is paused, time scale is 0, the music stops and the bot does not move
        // over two waited seconds.
        Assert.True(u.PopupPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(g.bgMusic.isPlaying);
        Assert.Equal(p, b.transform.position);
        R("PopupPanel OnCloseButtonClicked");
        Assert.False(u.PopupPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(g.bgMusic.isPlaying);
        Assert.NotEqual(p, b.transform.position);
        R("wait 9");
        Assert.Equal("You are Loser!", u.gameOverText.text);
        Assert.Equal(1, Count(o, "[Ads] interstitial"));
        Assert.Contains("PlayerDead/Alex", o.ToString());
        R("UIManager OnReplayButtonClicked");
        // Replay gives a different UIManager object, with the countdown starting over and nine
        // players.
        Assert.NotEqual(u, UIManager.instance);
        Assert.Equal("3", UIManager.instance.countDownText.text);
        Assert.Equal(9, Off_GameController.Instance.allPlayers.Count);
        // The Escape key opens the pause popup, as the pause button does.
        R("wait 4", "key Escape");
        Assert.True(UIManager.instance.PopupPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        u = UIManager.instance;
        R("PopupPanel OnLeaveGameButtonClicked");
        Assert.NotEqual(u, UIManager.instance);
        Assert.Equal("3", UIManager.instance.countDownText.text);
        Assert.Equal(1, Time.timeScale);
        // The main menu button loads the scene named Start and leaves time scale at 1.
        R("wait 4", "InGamePanel OnPauseButtonClicked", "PopupPanel OnMainMenuButtonClicked");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }
}
