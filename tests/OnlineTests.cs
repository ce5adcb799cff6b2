/*
 * Drives the game end to end by passing text commands to Program.Run, then checks UI panels,
 * PlayerPrefs, scene objects and the recorded Play Games and Facebook state. Each test begins with
 * Program.Start. Most tests then call Online, which waits out the 22-second start sequence, signs
 * in silently and picks online mode before running its own commands. Room builds a group room for
 * a chosen chair count on level 0. Checks read outgoing messages from P.RealTime.sent, achievement
 * ids and event counts, and a final Engine.Errors check confirms that no error was recorded.
 */
using System.Linq;
using System.Text;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    static UIManager U => UIManager.instance;
    static GameController G => GameController.instance;
    static PlayGamesPlatform P => PlayGamesPlatform.Instance;
    /// <summary>
    /// Runs each command string through Program.Run in the given order, so a test reads as a script
    /// of clicks, waits and key presses.
    /// </summary>
    static void R(params string[] cs) { foreach (var c in cs) Program.Run(c); }
    /// <summary>
    /// The fixed start, wait, silent sign-in and online-button sequence reaches the play panel; the
    /// extra commands run only after it.
    /// </summary>
    static void Online(params string[] cs)
    {
        Program.Start();
        R("wait 22", "GPGS TrySlientSignIn", "SelectModePanel OnOnlineButtonClicked");
        R(cs);
    }
    /// <summary>
    /// Order matters here: the chair count c is picked on the variations panel before the level
    /// button, and the level is always 0.
    /// </summary>
    static void Room(int c) => R("UIManager OnGrpPlayButtonClicked", "UIManager OnCreateGrpButtonClicked",
        "UIManager OnPlayVariatiosButtonClicked", "UIManager OnChairButtonClicked " + c, "UIManager OnLevelSelectButtonClicked 0");
    static bool On(string n) => GameObject.Find(n) != null;
    /// <summary>
    /// Each recorded payload is decoded as UTF-8 and compared for exact equality, so "O p0" does
    /// not match a longer message that starts with it.
    /// </summary>
    static bool Sent(string m) => P.RealTime.sent.Any(b => Encoding.UTF8.GetString(b) == m);
    /// <summary>
    /// Counts achievement ids by suffix, so an id with any prefix still counts.
    /// </summary>
    static int Ach(string a) => P.achievements.Keys.Count(k => k.EndsWith(a));

    [Fact]
    public void SignInThenOnline()
    {
        // The first start signs in through the play button without choosing a mode, so no Mode
        // preference exists yet.
        Program.Start();
        R("wait 22", "UIManager OnPlayButtonClicked", "SelectModePanel OnOnlineButtonClicked");
        Assert.True(U.SelectModePanel.activeSelf);
        Assert.True(P.IsAuthenticated() && !PlayerPrefs.HasKey("Mode"));
        // On the second start a silent sign-in alone lands on the mode panel, and choosing online
        // saves Mode as "online".
        Program.Start();
        R("wait 22", "GPGS TrySlientSignIn");
        Assert.True(U.SelectModePanel.activeSelf && !U.startPanel.activeSelf);
        R("SelectModePanel OnOnlineButtonClicked");
        Assert.Equal("online", PlayerPrefs.GetString("Mode"));
        Assert.True(U.PlayPanel.activeSelf);
        // On the third start Mode is already saved and an invitation is pending, and silent
        // sign-in leads straight to the play panel.
        Program.Start();
        R("wait 22", "invite i1 Bob", "GPGS TrySlientSignIn");
        Assert.True(U.PlayPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void QuickPlaySyncAndLeave()
    {
        // Quick play fills an 8-player automatch with objects p0 to p7, the local player is p0,
        // and the countdown starts at 3.
        Online("UIManager OnPlayNowButtonClicked", "wait 0.5");
        Assert.True(G.isAutomatch);
        Assert.Equal(8, Off_GameController.Instance.allPlayers.Count);
        Assert.True(On("p0") && On("p7"));
        Assert.Equal("p0", G.myPlayer.name);
        Assert.Equal("3", U.countDownText.text);
        // Taking the count first means only messages sent during the next 1.5 seconds are
        // measured; either 9 or 10 is accepted.
        int n = P.RealTime.sent.Count;
        R("wait 1.5");
        Assert.InRange(P.RealTime.sent.Count - n, 9, 10);
        Assert.StartsWith("P ", Encoding.UTF8.GetString(P.RealTime.sent.Last()));
        R("wait 2.5", "stick 0 1", "wait 0.2");
        Assert.True(Sent("A 1 0 0 0 0"));
        Transform p3 = GameObject.Find("p3").transform;
        Vector3 a = p3.position, b = new Vector3(1, 0, 2);
        // Remote messages are fed in as if sent by p3. One update must move p3 partway toward (1,
        // 0, 2), ending at least 0.1 closer than where it started. After 0.2 more seconds p3 must
        // be within 0.1 of that point and facing 90 degrees.
        R("from p3 P 1 0 2 0 90 0", "from p3 A 0.5 0 1 0 1");
        Assert.InRange(Vector3.Distance(p3.position, b), 0.1f, Vector3.Distance(a, b) - 0.1f);
        Animator an = p3.GetComponent<Animator>();
        Assert.Equal(0.5f, an.GetFloat("Speed"));
        Assert.True(an.GetBool("Sit"));
        R("wait 0.2");
        Assert.True(Vector3.Distance(b, p3.position) < 0.1f);
        Assert.Equal(90, p3.localEulerAngles.y, 1);
        Assert.NotNull(P.RealTime.GetSelf());
        // Escape opens the popup while Time.timeScale stays 1, and leaving to the main menu clears
        // the self participant.
        R("key Escape");
        Assert.True(U.PopupPanel.activeSelf && Time.timeScale == 1);
        R("PopupPanel OnMainMenuButtonClicked");
        Assert.Null(P.RealTime.GetSelf());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GroupPlay()
    {
        // Toggle2 sets variation 2, but choosing level 1 then sets it to 1. With 4 chairs the
        // players reach p4 but there is no p5.
        Online("UIManager OnGrpPlayButtonClicked", "UIManager OnCreateGrpButtonClicked",
            "UIManager OnPlayVariatiosButtonClicked", "UIManager OnChairButtonClicked 4", "toggle Toggle2");
        Assert.Equal(2, G.playGameVariation);
        R("UIManager OnLevelSelectButtonClicked 1");
        Assert.False(G.isAutomatch);
        Assert.Equal(1, G.playGameVariation);
        Assert.Equal(4, TrackController.instance.chairs.Count);
        Assert.True(On("p4") && !On("p5"));
        // Online restarts the program. This time the variations step is skipped and level 2 is
        // chosen, which gives 8 players, one chair and a p8 object.
        Online("UIManager OnGrpPlayButtonClicked", "UIManager OnCreateGrpButtonClicked", "UIManager OnLevelSelectButtonClicked 2");
        Assert.Equal(8, G.maxPlayer);
        Assert.Single(TrackController.instance.chairs);
        Assert.True(On("p8"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Invitations()
    {
        Online("invite i1 Bob", "invite i2 Cat", "invite i4 Eve", "UIManager OnGrpPlayButtonClicked",
            "UIManager OnCreateGrpButtonClicked", "UIManager OnJoinGrpButtonClicked");
        // Three pending invitations give the list content a height of 400.
        Assert.Equal(400, GameObject.Find("content").GetComponent<RectTransform>().rect.height);
        // Each invitation row is named by its id: child 1 holds the inviter's name text and child
        // 0 an image with a sprite.
        Transform row = GameObject.Find("i2").transform;
        Assert.Equal("Cat", row.GetChild(1).GetComponent<Text>().text);
        Assert.NotNull(row.GetChild(0).GetComponent<Image>().sprite);
        // Declining removes row i1 and leaves 2 of the 3 invitations.
        R("Decline OnDeclineButtonsClicked");
        Assert.False(On("i1"));
        Assert.Equal(2, GPGS.instance.allInvitation.Count);
        R("key Escape");
        Assert.True(U.GrpPlayPanel.activeSelf && !U.JoinInvitaionPanel.activeSelf);
        // After the join list is reopened, accepting the newer invitation i3 enters the game with
        // players p0 and p1.
        R("UIManager OnCreateGrpButtonClicked", "invite i3 Dan", "UIManager OnJoinGrpButtonClicked", "Accept OnAcceptButtonClicked");
        Assert.True(U.InGamePanel.activeSelf);
        Assert.True(On("p0") && On("p1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlineLossAndFoul()
    {
        Online();
        // Seeds a prior win streak so the test can see a loss reset it to 0.
        PlayerPrefs.SetInt("Won2gameinraw", 1);
        Room(1);
        // After the 12-second lead-in, p1 reports a position at the origin. The local player then
        // loses, which sends "O p0", removes p0 and sets the camera size to 5.
        R("wait 12", "from p1 P 0 0 0 0 0 0", "wait 2");
        Assert.Equal("You are Loser!", U.gameOverText.text);
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(0, PlayerPrefs.GetInt("Won2gameinraw"));
        Assert.True(Sent("O p0"));
        Assert.False(On("p0"));
        // Replay returns to the play panel and leaves the room, and exactly one event has been
        // counted for this one game.
        R("UIManager OnReplayButtonClicked");
        Assert.True(U.PlayPanel.activeSelf);
        Assert.Null(P.RealTime.GetSelf());
        Assert.Equal(1UL, P.Events.counts.Values.Single());
        Room(1);
        // In the second round p1 reports x 2.5 and is still present 4.5 seconds later. One second
        // after that, "O p1" is sent and p1 is removed.
        R("from p1 P 2.5 0 0 0 0 0", "wait 4.5");
        Assert.True(On("p1"));
        R("wait 1");
        Assert.True(Sent("O p1"));
        Assert.False(On("p1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlineNextWinAndAchievements()
    {
        Online();
        // Seeds the streak and championship counters so that this win can unlock the 2-in-a-row
        // and twice achievements.
        PlayerPrefs.SetInt("Won2gameinraw", 1);
        PlayerPrefs.SetInt("Wonchampionshiptwice", 1);
        Room(2);
        // Stick input between the waits moves the local player while p1 holds its reported
        // position. The round ends with p2 out, Level saved as 10 and one chair left.
        R("wait 12", "from p1 P 0 0 -2.25 0 0 0", "stick 0 1", "wait 1", "stick 0 0", "wait 4");
        Assert.True(U.nextButton.gameObject.activeSelf);
        Assert.Equal("p2 is Loser!", U.gameOverText.text);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
        Assert.Single(TrackController.instance.chairs);
        Assert.False(On("p2"));
        Assert.Equal(1, Ach("WON_A_GAME"));
        // The next round is played with more stick input, and the win leaves the room.
        R("UIManager OnNextButtonClicked", "wait 12", "stick 1 0", "wait 0.3", "stick 0 1", "wait 1", "stick 0 0", "wait 2");
        Assert.Equal("p0 is Winner!", U.gameOverText.text);
        Assert.Null(P.RealTime.GetSelf());
        // Each of the three achievements is unlocked once. 3-in-a-row is not unlocked, even though
        // the Won3gameinraw counter is now 1.
        Assert.Equal(3, Ach("LEVEL_1") + Ach("2_IN_A_ROW") + Ach("TWICE"));
        Assert.Equal(0, Ach("3_IN_A_ROW"));
        Assert.Equal(1, PlayerPrefs.GetInt("Won3gameinraw"));
        R("UIManager OnReplayButtonClicked");
        // Two games have been played, so the single event counter reads 2.
        Assert.Equal(2UL, P.Events.counts.Values.Single());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FacebookAndLeaderboard()
    {
        Program.Start();
        // The first share only logs in to Facebook and moves on to mode selection; a request is
        // recorded only on the second share.
        R("wait 22", "UIManager OnFBshare");
        Assert.True(FB.IsLoggedIn && U.SelectModePanel.activeSelf && !U.startPanel.activeSelf);
        Assert.Empty(FB.requests);
        // The first leaderboard click signs in to Play Games. Console output is captured around
        // the second click to confirm the leaderboard is shown, and Console.Out is restored before
        // the assertion.
        R("UIManager OnFBshare", "UIManager OnLeaderBoardClicked");
        Assert.Single(FB.requests);
        Assert.True(P.IsAuthenticated());
        var o = System.Console.Out;
        var w = new System.IO.StringWriter();
        System.Console.SetOut(w);
        R("UIManager OnLeaderBoardClicked");
        System.Console.SetOut(o);
        Assert.Contains("Showing leaderboard", w.ToString());
        // When online mode is chosen, a slider value of 7 is submitted as a score of 700.
        PlayerPrefs.SetInt("slidervalue", 7);
        R("SelectModePanel OnOnlineButtonClicked");
        Assert.Equal(700, P.scores.Values.Single());
        Assert.Empty(Engine.Errors);
    }
}
