/*
 * Singleton hub that holds the panels and widgets of the start, character selection and main
 * scenes, along with the button handlers that switch between them. Most handlers play a click
 * sound, toggle panels and write match settings (variation, track id, player count) into
 * GameController before asking it for a theme. The chair and level buttons cooperate through
 * isPlayVariations: a chair pick stores the player count, and the level pick that follows keeps
 * it. Game-over handling chooses texts and buttons from a type string. Replay and next either
 * reset the online match or rebuild the offline round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;

public class UIManager : MonoBehaviour {
    /// <summary>
    /// Set by the first UIManager to wake; later instances leave it unchanged, so static callers
    /// reach that first one.
    /// </summary>
    public static UIManager instance;
    #region StartScene Panel VaribaleDeclaration
    [Header("Start Scene Object")] 
    public GameObject startPanel;
    public GameObject SelectModePanel;
    public GameObject LoadingPanel;
    public GameObject SplashScreenPanel;
    public GameObject HowtoPlay;
    public GameObject ExitPanel;
    public Button GoogleButton;
    public Button FBButton;
    #endregion

    #region CharacterSelectionScene
    [Header("Character Selection Objects")]
    public GameObject LoadingObject;
    #endregion

    #region Main Scene Panel VariableDeclaration
    [Header("Main Scene Object")]
    public GameObject PlayPanel;
    public GameObject GrpPlayPanel;
    public GameObject CreateGrpPanel;
    public GameObject PlayVariationPanel;
    public GameObject InGamePanel;
    public GameObject GameOverPanel;
    public GameObject JoinInvitaionPanel;
    public GameObject LoadingScreenPanel;
    public GameObject PopupPanel;
    public Text gameOverText;
    public Button replayButton;
    public Button nextButton;
    public Image joyStick;
    public Text countDownText;
    public Text MoveText;
    #endregion

    /// <summary>
    /// True from Awake until the first frame in which GPGS reports authentication; Update then
    /// leaves any room once and clears the flag.
    /// </summary>
    private bool isLeftRoom;
    /// <summary>
    /// Raised by OnChairButtonClicked and consumed by OnLevelSelectButtonClicked, which then keeps
    /// the chosen player count and track id.
    /// </summary>
    public bool isPlayVariations;
    
	void Awake () {
        if (instance == null)
        {
            instance = this;
        }
        isLeftRoom = true;
    }

    void Update()
    {
        // Checked every frame because authentication can finish after Awake.
        if (isLeftRoom && GPGS.instance.IsAuthenticate())
        {
            GPGS.instance.LeaveRoom();
            isLeftRoom = false;
        }
    }

    /// <summary>
    /// Starts Facebook initialisation through MyFB; OnFBshare reuses this for users who are not
    /// logged in.
    /// </summary>
    public void OnFBButoonclicked()
    {
        SoundController.Instance.ButtonClick();
        MyFB.instance.FBInit();
    }
    public void OnInfoButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        HowtoPlay.SetActive(true);
    }
    public void OnFBshare()
    {
        SoundController.Instance.ButtonClick();
        // Logged-in users go straight to the friend request; others go through the same path as
        // the Facebook login button.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            FBRequest.RequestFriend();
        }
        else
        {
            OnFBButoonclicked();
        }
    }
    public void OnPlayButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        // Same panel switch that StartPanel makes after a detected login.
        startPanel.SetActive(false);
        SelectModePanel.SetActive(true);

    }

    /// <summary>
    /// Hides the three start-scene panels together, including the loading panel.
    /// </summary>
    public void OffStartPanels()
    {
        LoadingPanel.SetActive(false);
        startPanel.SetActive(false);
        SelectModePanel.SetActive(false);
    }

    public void SettingButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        PlayerPrefs.SetInt("Setting",1);
        // Loads by build index 3 rather than by name; the Setting value of 1 is saved to
        // PlayerPrefs first, so it persists across the load.
        SceneManager.LoadScene(3);
    }

    public void PlayWithAI()
    {
        SoundController.Instance.ButtonClick();
        // Offline play only asks GameController for the offline theme; no player count or track is
        // set here.
        GameController.instance.GetOfflineTheme();
    }

    

    public void OnPlayNowButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        // Quick match uses 7 players, so Trackid becomes 6, the same player-count-minus-one rule
        // that OnChairButtonClicked uses.
        int number = 7;
        GameController.instance.isAutomatch = true;
        GameController.instance.playGameVariation = UnityEngine.Random.Range(0, 1);
        GameController.instance.Trackid = number - 1;
        GameController.instance.maxPlayer = number;
        GameController.instance.GetTheme();
        UIManager.instance.LoadingScreenPanel.SetActive(true);

    }
    public void OnGrpPlayButtonClicked()
    {
        PlayPanel.SetActive(false);
        GrpPlayPanel.SetActive(true);
    }
    public void OnPlayVariatiosButtonClicked()
    {
        PlayPanel.SetActive(false);
        PlayVariationPanel.SetActive(true);
    }
    public void OnJoinGrpButtonClicked()
    {
        CreateGrpPanel.SetActive(false);
        JoinInvitaionPanel.SetActive(true);
    }
    public void OnCreateGrpButtonClicked()
    {
        GrpPlayPanel.SetActive(false);
        CreateGrpPanel.SetActive(true);
    }
    public void OnLevelSelectButtonClicked(int gamevariant)
    {
        // Example: after OnChairButtonClicked(5) the flag is set, so Trackid 4 and maxPlayer 5 are
        // kept and the flag is cleared. Without a chair pick, the else branch uses Trackid 0 and 8
        // players.
        if (isPlayVariations==true)
        {
            isPlayVariations = false;
            GameController.instance.playGameVariation = gamevariant;
            print(GameController.instance.playGameVariation + "->" + GameController.instance.maxPlayer);
            GameController.instance.GetTheme();
            UIManager.instance.LoadingScreenPanel.SetActive(true);
        }
        else
        {
            GameController.instance.playGameVariation = gamevariant;
            GameController.instance.Trackid = 0;
            GameController.instance.maxPlayer = 8;
            print(GameController.instance.playGameVariation + "->" + GameController.instance.maxPlayer);
            GameController.instance.GetTheme();
            UIManager.instance.LoadingScreenPanel.SetActive(true);
        }
        
    }

    /// <summary>
    /// Same panel switch as OnPlayVariatiosButtonClicked.
    /// </summary>
    public void OnPlayVariations()
    {
        PlayPanel.SetActive(false);
        PlayVariationPanel.SetActive(true);
    }

    public void OnChairButtonClicked(int max)
    {
        isPlayVariations = true;

        // Track ids count from zero against the player count: max 4 gives Trackid 3 and maxPlayer
        // 4.
        GameController.instance.Trackid = max - 1;
        GameController.instance.maxPlayer = max;
        PlayVariationPanel.SetActive(false);
        CreateGrpPanel.SetActive(true);
    }

    /// <summary>
    /// Switches from the menu panels to the in-game HUD, also hiding the LoadingScreenPanel that
    /// the play handlers showed.
    /// </summary>
    public void SetOffAllPanel()
    {
        PlayPanel.SetActive(false);
        GrpPlayPanel.SetActive(false);
        CreateGrpPanel.SetActive(false);
        PlayVariationPanel.SetActive(false);
        GameOverPanel.SetActive(false);
        JoinInvitaionPanel.SetActive(false);
        LoadingScreenPanel.SetActive(false);
        InGamePanel.SetActive(true);
    }

    /// <summary>
    /// buttonType picks the outcome. Replay and Foul show only the replay button and leave the room
    /// only when GameController reports the game over. Next hides replay and reveals next after a
    /// delay. Win always leaves the room. Any other string only swaps the panels, leaving text and
    /// buttons as they were. name is used only by Next and Win.
    /// </summary>
    public void onGameOver(string name, string buttonType)
    {
        InGamePanel.SetActive(false);
        GameOverPanel.SetActive(true);

        if (buttonType == "Replay")
        {
            nextButton.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(true);
            gameOverText.text = "You are Loser!";
            
            if(GameController.instance.isGameOver == true)
            {
				GPGS.instance.LeaveRoom();
			}
        }
        
        else if (buttonType == "Foul")
        {
            nextButton.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(true);
            gameOverText.text = "Foul!!!";
            
            if(GameController.instance.isGameOver == true)
            {
				GPGS.instance.LeaveRoom();
			}
        }
        else if (buttonType == "Next")
        {
            
            replayButton.gameObject.SetActive(false);
            // WaitForSeconds runs on scaled time, so the next button stays hidden while
            // Time.timeScale is 0.
            StartCoroutine(NextButtonActive());
            gameOverText.text = name + " is Loser!";
            // A lost round and a won level report to CoinManager through different calls.
            CoinManager.Instance.OnRoundComplete();
        }
        else if(buttonType == "Win")
        {
            nextButton.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(true);
            gameOverText.text = name + " is Winner!";
            
            GPGS.instance.LeaveRoom();
            CoinManager.Instance.OnLevelCompleted();
        }
    }

    IEnumerator NextButtonActive()
    {
        yield return new WaitForSeconds(1.5f);
        nextButton.gameObject.SetActive(true);
        StopCoroutine(NextButtonActive());
    }

    /// <summary>
    /// Sends the round-complete event whenever the user is signed in, before either reset path
    /// runs.
    /// </summary>
    public void OnReplayButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        if(GPGS.instance.IsAuthenticate())
        {
            RoundEventHandler.Instance.SendRoundCompleteEvent();
        }
        
        if (GameController.instance.isGameOver == true)  //MutliPlayer
        {
            GameOverPanel.SetActive(false);
            // Both track objects from the finished match are destroyed before the play panel
            // returns.
            Destroy(TrackController.instance.currentTrack);
            Destroy(TrackController.instance.CombineTrack);
            PlayPanel.SetActive(true);
            GameController.instance.OnlineGameover();
        }
        else      //AI
        {
            // Offline reset: every active GameObject, this manager included, is destroyed. Destroy
            // is deferred to the end of the frame, so the LoadScene call below still runs.
            GameObject[] g = FindObjectsOfType<GameObject>();
            foreach (GameObject go in g)
            {
                Destroy(go);
            }
            SceneManager.LoadScene("Empty");
        }
    }

    public void OnNextButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        if (GPGS.instance.IsAuthenticate())
        {
            RoundEventHandler.Instance.SendRoundCompleteEvent();
        }
        if (GameController.instance.isMultiplayerReady==true)
        {
            // Multiplayer: every entry in Off_GameController's player table becomes a Player-type
            // racer again.
            Dictionary<string, BotControlScript> players = Off_GameController.Instance.allPlayers;
            foreach (KeyValuePair<string,BotControlScript> pair in players)
            {
                BotControlScript bc = pair.Value;
                bc.playerType = PlayerType.Player;
            }
            nextButton.gameObject.SetActive(false);
        }
        else
        {
            // Offline: runners whose SimpleAI is disabled are the human players. Every
            // Player-tagged object must carry SimpleAI and BotControlScript, since both are used
            // without checks.
            GameObject[] runners = GameObject.FindGameObjectsWithTag("Player");
            for (int i = 0; i < runners.Length; i++)
            {
                SimpleAI ai = runners[i].GetComponent<SimpleAI>();
                if (ai.enabled == false)
                {
                    runners[i].GetComponent<BotControlScript>().playerType = PlayerType.Player;
                }
                else
                {
                    // AI runners are frozen (speed 0, isMove false) and moved onto the track point
                    // named by playerToFollow; if several points share that name, the last one
                    // wins.
                    BotControlScript bot = runners[i].GetComponent<BotControlScript>();
                    bot.playerType = PlayerType.Enemy;
                    bot.speed = 0;
                    ai.isMove = false;
                    for (int j = 0; j < TrackController.instance.points.Count; j++)
                    {
                        if (ai.playerToFollow == TrackController.instance.points[j].name)
                        {
                            ai.player = TrackController.instance.points[j].gameObject;
                            ai.gameObject.transform.position = TrackController.instance.points[j].gameObject.transform.position;
                            ai.gameObject.transform.rotation = TrackController.instance.points[j].transform.rotation;
                        }
                    }
                }
                nextButton.gameObject.SetActive(false);
            }
        }
        // Runs on both branches, after the next button has been hidden.
        GameController.instance.SetChairTriggerOff();
    }

    public void OnLeaderBoardClicked()
    {
        ShowLeaderBoardUI();
    }

    #region ButtonAnimation
    /// <summary>
    /// Tweens the scale to 1 on all axes with an elastic overshoot over 1.5 s, starting from
    /// whatever scale the object currently has.
    /// </summary>
    public static void ButtonAnimation(GameObject g)
    {

        iTween.ScaleTo(g, iTween.Hash("x", 1, "y", 1, "z", 1,
                                 "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
    }
    #endregion

    #region CountAnimation
    /// <summary>
    /// Same tween as ButtonAnimation, but over 0.8 s.
    /// </summary>
    public static void CountDownAnimation(GameObject g)
    {

        iTween.ScaleTo(g, iTween.Hash("x", 1, "y", 1, "z", 1,
                                 "time", 0.8f, "easetype", iTween.EaseType.easeOutElastic));
    }
    #endregion

    #region MoveAnimation
    /// <summary>
    /// Same tween over 1 s, used by MoveInSecondsText.
    /// </summary>
    private void moveAnimation(GameObject g)
    {

        iTween.ScaleTo(g, iTween.Hash("x", 1, "y", 1, "z", 1,
                                 "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
    }
    #endregion

    /// <summary>
    /// Maps the incoming number to the seconds shown: 2 becomes 3, 3 becomes 2, 4 becomes 1 and 5
    /// becomes 0; any other value is shown unchanged. Example: 4 displays Move In 1.
    /// </summary>
    public void MoveInSecondsText(int number)
    {
        if(number == 2)
        {
            number = 3;
        }
        else if(number == 3)
        {
            number = 2;
        }
        else if(number ==4)
        {
            number = 1;
        }
        else if(number == 5)
        {
            number = 0;
        }
        // When MoveText is unassigned, the mapped number is discarded and nothing is shown.
        if (MoveText != null)
        {
            MoveText.gameObject.SetActive(true);
            MoveText.text = "Move In " + number;
            // The scale is set to zero before the tween, so the text grows in from nothing on each
            // call.
            MoveText.gameObject.transform.localScale = Vector3.zero;
            moveAnimation(MoveText.gameObject);
        }
    }

    public void ShowLeaderBoardUI()
    {
        // Without authentication the leaderboard is not shown; a silent sign-in is tried instead,
        // and this method does not retry afterwards.
        if (GPGS.instance.IsAuthenticate())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            GPGS.instance.TrySlientSignIn();
        }
    }

    public void PostScoretoLeaderboard(int score)
    {
        // The reported value is scaled by 100, so 12 becomes 1200; nothing is reported when the
        // user is not signed in.
        score = score * 100;
        if (GPGS.instance.IsAuthenticate())
        {
            PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
            });
        }
    }
}
