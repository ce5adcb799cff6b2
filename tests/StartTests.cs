/*
 * Checks the startup and menu flow: splash progress, the intro camera move, how-to-play, settings,
 * the exit dialog, back-key handling, background scaling, the coin popup and animator state
 * behaviours. Each test calls Program.Start and then runs scripted commands through Run, brought
 * in by the static import of Program. Results are checked on UIManager panels, PlayerPrefs,
 * transforms and captured console output. Offline waits 5 seconds, presses play and picks offline
 * mode for the tests that need a local game. The state behaviours are built directly and their
 * callbacks are called with a default state info.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

public class StartTests
{
    static UIManager U => UIManager.instance;

    [Fact]
    public void SplashSliderFillsThenSplashHidesForGood()
    {
        // After 3 seconds the slider is near 0.15 and the splash is still showing. After 21
        // seconds in total the slider is full, the splash is hidden and ShowSplash is stored as 0.
        Program.Start();
        Slider slider = GameObject.Find("myslider").GetComponent<Slider>();
        Program.Run("wait 3");
        Assert.InRange(slider.value, 0.14f, 0.16f);
        Assert.True(UIManager.instance.SplashScreenPanel.activeSelf);
        Program.Run("wait 18");
        Assert.Equal(1f, slider.value);
        Assert.False(UIManager.instance.SplashScreenPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSplash"));
        Assert.True(UIManager.instance.startPanel.activeSelf);
    }

    [Fact]
    public void IntroHowToPlayAndSettings()
    {
        Program.Start();
        // At 2.4 s the intro has 4 chairs and the camera size is still above 7. By 4 s the size
        // has settled at 5, and one second later the start panel appears without how-to-play.
        Run("wait 2.4");
        Assert.Equal(4, TrackController.instance.chairs.Count);
        Assert.True(Camera.main.orthographicSize > 7);
        Run("wait 1.6");
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.False(U.startPanel.activeSelf);
        Run("wait 1");
        Assert.False(U.HowtoPlay.activeSelf);
        Assert.True(U.startPanel.activeSelf);
        Run("UIManager OnInfoButtonClicked");
        Assert.True(U.HowtoPlay.activeSelf);
        Run("HowtoPlay OnCloseButtonClicked");
        Assert.False(U.HowtoPlay.activeSelf);
        // Reloading scene 0 must show the start panel again and must not bring how-to-play back.
        SceneManager.LoadScene(0);
        Run("wait 0.1");
        Assert.False(U.HowtoPlay.activeSelf);
        Assert.True(U.startPanel.activeSelf);
        // The settings button stores Setting as 1 and loads build index 3.
        Run("UIManager SettingButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Setting"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ExitDialog()
    {
        Program.Start();
        // Escape opens the exit dialog both on the start screen and after the play button, and No
        // closes it.
        Run("wait 5");
        Run("key Escape");
        Assert.True(U.ExitPanel.activeSelf);
        Run("ExitPanel OnNoButtonClicked");
        Assert.False(U.ExitPanel.activeSelf);
        Run("UIManager OnPlayButtonClicked");
        Run("key Escape");
        Assert.True(U.ExitPanel.activeSelf);
        // Console output is redirected to catch the OpenURL line and is restored before the
        // assertion.
        var c = Console.Out;
        var o = new StringWriter();
        Console.SetOut(o);
        Run("ExitPanel OnSuperFlatHeroClicked");
        Console.SetOut(c);
        Assert.Matches("OpenURL .+superflat.hero", o.ToString());
        // Yes sets the application's quit flag.
        Run("ExitPanel OnYesButtonClicked");
        Assert.True(Application.quit);
    }

    [Fact]
    public void BackKeysAndToggles()
    {
        Program.Start();
        Run("wait 5");
        Run("GPGS TrySlientSignIn");
        Run("SelectModePanel OnOnlineButtonClicked");
        Transform b = U.PlayPanel.transform.GetChild(0);
        // The panels are opened in this order. At i 2 the group panel is reopened and no checks
        // run, so that at i 3 the create panel opens from it.
        string[] m = { "GrpPlay", "PlayVariatios", "GrpPlay", "CreateGrp" };
        for (int i = 0; i < 4; i++)
        {
            Run("UIManager On" + m[i] + "ButtonClicked");
            if (i == 2) continue;
            if (i == 3)
            {
                Toggle[] t = U.CreateGrpPanel.GetComponentsInChildren<Toggle>();
                // Turning toggles 1 and 2 on and then toggle 1 off leaves variation 2.
                t[1].isOn = true;
                t[2].isOn = true;
                t[1].isOn = false;
                Assert.Equal(2, GameController.instance.playGameVariation);
            }
            // While a sub-panel is open, the first child of the play panel is scaled to zero.
            // Escape returns to the play panel, and 2 seconds later the child is back at scale
            // one.
            Assert.Equal(Vector3.zero, b.localScale);
            Run("key Escape");
            Assert.True(U.PlayPanel.activeSelf);
            Assert.False(U.GrpPlayPanel.activeSelf || U.PlayVariationPanel.activeSelf || U.CreateGrpPanel.activeSelf);
            Run("wait 2");
            Assert.Equal(Vector3.one, b.localScale);
        }
        // Escape also closes an active loading screen.
        U.LoadingScreenPanel.SetActive(true);
        Run("key Escape");
        Assert.False(U.LoadingScreenPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    static void Offline()
    {
        Program.Start();
        Run("wait 5");
        Run("UIManager OnPlayButtonClicked");
        Run("SelectModePanel OnOfflineButtonClicked");
    }

    [Fact]
    public void BackgroundFitsAndCoinsPopIn()
    {
        Offline();
        Transform bg = GameController.instance.currentBG.transform;
        Vector3 z = bg.GetComponent<SpriteRenderer>().sprite.bounds.size;
        // The expected scale stretches the sprite to a 10-unit height and a 10 × 1920 / 1080 ≈
        // 17.78-unit width. For example, a sprite 10 units wide and 10 high gives x ≈ 1.778 and y
        // = 1.
        Assert.Equal(10f * 1920 / 1080 / z.x, bg.localScale.x, 3);
        Assert.Equal(10 / z.y, bg.localScale.y, 3);
        Run("wait 4");
        Run("stick 0 1");
        Run("wait 0.6");
        Run("stick 0 0");
        GameObject c = CoinManager.Instance.coinPopup;
        // Polls in 0.02 s steps, up to 900 times (18 s), until the coin popup is active. It must
        // start at scale zero and reach one within a second.
        for (int i = 0; i < 900 && !c.activeInHierarchy; i++) Run("wait 0.02");
        Assert.Equal(Vector3.zero, c.transform.localScale);
        Run("wait 1");
        Assert.Equal(Vector3.one, c.transform.localScale);
    }

    [Fact]
    public void AnimationBehaviours()
    {
        Offline();
        Run("wait 4");
        Animator a = GameObject.Find("Alex").GetComponent<Animator>();
        Transform t = a.transform;
        // A trigger collider placed on the player sets JumpDown, and moving it 9 units up clears
        // it.
        GameObject j = new GameObject("JumpTrigger");
        j.AddComponent<BoxCollider>().isTrigger = true;
        j.transform.position = t.position;
        Run("wait 0.1");
        Assert.True(a.GetBool("JumpDown"));
        j.transform.position += Vector3.up * 9;
        Run("wait 0.1");
        Assert.False(a.GetBool("JumpDown"));
        GameObject ch = TrackController.instance.chairs[0];
        Vector3 p = ch.transform.GetChild(0).position;
        var sit = new PlayerSit { Chair = ch };
        // Entering the sit state snaps the player to the chair's first child. The update then
        // offsets it by (0, -0.3, -0.5) and matches the chair's yaw.
        sit.OnStateEnter(a, default, 0);
        Assert.True(p == t.position);
        sit.OnStateUpdate(a, default, 0);
        Assert.True(p + new Vector3(0, -0.3f, -0.5f) == t.position);
        Assert.Equal(ch.transform.eulerAngles.y, t.eulerAngles.y, 2);
        // Standing up puts the player at (0, -1, 2.5) from the seat point, facing 270, with
        // animSpeed 0.
        new PlayerStandUp().OnStateExit(a, default, 0);
        Assert.True(p + new Vector3(0, -1, 2.5f) == t.position);
        Assert.Equal(270, t.eulerAngles.y, 2);
        Assert.Equal(0, a.GetComponent<BotControlScript>().animSpeed);
        var sb = new SitBack();
        // The expected point is taken before OnStateEnter. Moving the transform to zero afterwards
        // shows that the update restores the entry position plus (0, 0.1, -0.5).
        p = t.position + new Vector3(0, 0.1f, -0.5f);
        sb.OnStateEnter(a, default, 0);
        t.position = Vector3.zero;
        sb.OnStateUpdate(a, default, 0);
        Assert.True(p == t.position);
        // With Horizontal at 1 and Speed 60, one update turns the player to 90 degrees. Entering
        // the state sets the animator speed to 0, and exiting sets it back to 1.
        Input.SetAxis("Horizontal", 1);
        var w = new WalkBack { Speed = 60 };
        w.OnStateEnter(a, default, 0);
        Assert.Equal(0, a.speed);
        w.OnStateUpdate(a, default, 0);
        Assert.Equal(90, t.eulerAngles.y, 2);
        w.OnStateExit(a, default, 0);
        Assert.Equal(1, a.speed);
    }
}
