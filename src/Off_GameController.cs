/*
 * Runs a round of bots racing for chairs on a track. SetOfflineTheme puts the local player on
 * track point 0, then SetEnemy puts randomly drawn enemies on the next points. CountDownStart runs
 * a 3-2-1-Go countdown, after which OnGameStart releases every registered bot. Each SetGameOver
 * call records a name. When the record reaches the chair count, every bot whose isReserved is
 * false is eliminated. A local loss shows Replay; otherwise Trackid is decremented and the next
 * track is built (Next) until it falls below zero (Win). allPlayers, playersName and playerInChair
 * are the shared round state, and ClearData empties all three.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class Off_GameController : MonoBehaviour {
	/// <summary>
	/// Singleton set by the first instance; later copies destroy their own object in Awake.
	/// </summary>
	public static Off_GameController Instance;
	/// <summary>
	/// Name from the latest SetGameOver call, shown in the Win popup.
	/// </summary>
	private string lastPlayerName;
	/// <summary>
	/// Pool of names: enemies are drawn from it at random, and offline elimination walks it in
	/// order.
	/// </summary>
	public List<string> playersName = new List<string>();
	/// <summary>
	/// Every player placed this round, keyed by name (participant id online). GetRandomNumber uses
	/// it so no name is drawn twice.
	/// </summary>
	public Dictionary<string, BotControlScript> allPlayers = new Dictionary<string, BotControlScript>();
	/// <summary>
	/// Names recorded by SetGameOver; its count reaching the chair count ends the round.
	/// </summary>
	public List<string> playerInChair = new List<string>();
	private List<TrackPoints> points = new List<TrackPoints>();
	private List<GameObject> players = new List<GameObject>();

	void Awake()
	{
		if (Instance == null) {
			Instance = this;
		}
		else
			Destroy(gameObject);
		
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Application.targetFrameRate=60;
		// Deletes the HowtoPlay key on every launch.
		PlayerPrefs.DeleteKey ("HowtoPlay");
	}
  
	/// <summary>
	/// Needs OfflineGameStart and TrackController already filled, and a player object named after
	/// the saved Name; otherwise myplayer stays null and the calls below throw.
	/// </summary>
	public void SetOfflineTheme()
	{
        
		players = OfflineGameStart.Instance.players;

		points = TrackController.instance.points;

		string myName = string.Empty;
		if (PlayerPrefs.HasKey("Name"))
		{
			myName = PlayerPrefs.GetString("Name");
		}

		GameObject myplayer=null;

		for(int i=0;i<players.Count;i++)
		{
			if (players[i].name == myName)
			{
				myplayer = players[i];
				players[i].SetActive(true);
				break;
			}
		}
		int Index=0;
		if (PlayerPrefs.HasKey("Flag"))
		{
			Index = PlayerPrefs.GetInt("Flag");
			// Flag size is read from keys built from the index; e.g. Flag 7 reads Width7 and
			// Height7.
			myplayer.GetComponentInChildren<FlagSetter>().SetFlag(Index, PlayerPrefs.GetInt("Width" + Index.ToString()), PlayerPrefs.GetInt("Height" + Index.ToString()));
		}
		int levelNum=0;
		if (PlayerPrefs.HasKey("Level")) {
				levelNum = PlayerPrefs.GetInt ("Level");
				myplayer.GetComponentInChildren<LevelIndicator> ().SetText (levelNum);
		}
		GameController.instance.myPlayer=myplayer.transform;
		myplayer.transform.position = points[0].transform.position;
		myplayer.transform.rotation = points[0].transform.rotation;
		myplayer.name = myName;

		myplayer.GetComponent<BotControlScript>().playerType=PlayerType.Player;
		myplayer.GetComponent<Rigidbody>().mass=10;
		if (!allPlayers.ContainsKey(myName))
			allPlayers.Add(myName,myplayer.GetComponent<BotControlScript>());
		
        // The player is registered first, so GetRandomNumber can't pick the player's name for an
        // enemy.
        SetEnemy();
	}
    /// <summary>
    /// Places Trackid+1 enemies on points 1 to Trackid+1; e.g. Trackid 2 gives three enemies on
    /// points 1, 2 and 3, so points needs at least Trackid+2 entries. i is only the loop bound.
    /// </summary>
    public void SetEnemy()
    {
        GameObject player = null;
        for (int i = GameController.instance.Trackid + 1, j = 0; j < i; j++)
        {
            string enemyName = playersName[GetRandomNumber()];
            for (int k = 0; k < players.Count; k++)
            {
                if (players[k].name == enemyName)
                {
                    player = players[k];
                    players[k].SetActive(true);
                    break;
                }
            }
			// Random flag index from 0 to 179. It is applied only when the local player has saved
			// a flag.
			int Index = UnityEngine.Random.Range(0, 180);
			if (PlayerPrefs.HasKey("Flag"))
			{
				player.GetComponentInChildren<FlagSetter>().SetFlag(Index, PlayerPrefs.GetInt("Width" + Index.ToString()), PlayerPrefs.GetInt("Height" + Index.ToString()));
			}

			int levelNum=0;
			// Enemies show the local player's saved level.
			if (PlayerPrefs.HasKey("Level")) {
				levelNum = PlayerPrefs.GetInt ("Level");
				player.GetComponentInChildren<LevelIndicator> ().SetText (levelNum);
			}


			player.transform.position = points[j+1].transform.position;
			player.transform.rotation = points[j+1].transform.rotation;
            player.name = enemyName;
            player.GetComponent<Rigidbody>().mass = 10;
            player.GetComponent<BotControlScript>().playerType = PlayerType.Enemy;
            if (!allPlayers.ContainsKey(enemyName))
                allPlayers.Add(enemyName, player.GetComponent<BotControlScript>());
        }
    }
	/// <summary>
	/// The player's first child stays visible for the countdown, and CountDownTimer hides it again.
	/// The camera zooms in only when its size is above 5.
	/// </summary>
	public void CountDownStart()
	{
		SoundController.Instance.Ripple();
		GameController.instance.myPlayer.GetChild(0).gameObject.SetActive(true);
		StartCoroutine(CountDownTimer());
		if (Camera.main.orthographicSize > 5f) {
			Camera.main.gameObject.GetComponent<CameraFollow> ().CameraZoomIn ();
		}
	}

    /// <summary>
    /// Online, every call adds the name, so repeats count; offline, a name is counted once. At the
    /// chair count the list is cleared. Each bot whose isReserved is false is eliminated through
    /// OnlineGameOver or OnSetGameover. A local player whose isReserved is true gets the camera
    /// moved by SetToPosition.
    /// </summary>
    public void SetGameOver(string name)
    {
		if (GameController.instance.isMultiplayerReady) {
			playerInChair.Add (name);
		} else {
			if (!playerInChair.Contains (name)) {
				playerInChair.Add (name);
			}
		}

        lastPlayerName = name;
		if (playerInChair.Count == TrackController.instance.chairs.Count) {
			playerInChair.Clear ();
			if (GameController.instance.isMultiplayerReady) {
				foreach (var pair in allPlayers) {
					BotControlScript playersc = pair.Value;
					if (!playersc.isReserved) {
						TrackController.instance.SetTrackOff ();
						playersc.SetPlayerTrigger (1);
						playersc.isGameStart = false;
						StartCoroutine (OnlineGameOver (pair.Key, playersc.gameObject));
					}else 
						playersc.SetPlayerTrigger (0);
					
					if (pair.Key == GPGS.instance.GetMyParticipantId () && playersc.isReserved)
						Camera.main.gameObject.GetComponent<CameraFollow> ().SetToPosition ();
				}
				UIManager.instance.joyStick.gameObject.SetActive(false);
			}
			else
			{
				// Walks playersName by index so OnSetGameover receives the index of the eliminated
				// name.
				for (int i = 0; i < playersName.Count; i++) {
					if (allPlayers.ContainsKey (playersName [i])) {
						BotControlScript playersc = allPlayers [playersName [i]];
						if (!playersc.isReserved) {
							TrackController.instance.SetTrackOff ();
							GameController.instance.SetAnimationOff (playersc.gameObject);
							StartCoroutine (OnSetGameover (playersc, i));
						}
						if (playersc.playerType == PlayerType.Player && playersc.isReserved)
							Camera.main.gameObject.GetComponent<CameraFollow> ().SetToPosition ();
					}
				}
			}
		}
    }

    /// <summary>
    /// Removes and destroys the bot, shows the Foul popup, then ClearData wipes the whole round.
    /// </summary>
    public void OnChairCollisionExplosion(string name,GameObject go)
    {
        allPlayers.Remove(name);
        Destroy(go);
        UIManager.instance.onGameOver(name, "Foul");
        ClearData();
    }
    /// <summary>
    /// After 1.5 s, losing our own participant resets achievements and shows Replay. Losing someone
    /// else decrements Trackid: at 0 or above, every bot stands up and gains 10 score, and after 2
    /// s the track is rebuilt. Below zero is a Win; e.g. Trackid 0 becomes -1. Either way the ad
    /// and the multiplayer end follow.
    /// </summary>
    IEnumerator OnlineGameOver(string participantId,GameObject myplayer)
    {
        Debug.Log("Online GameOver......CoroutineCall");
        yield return new WaitForSeconds(1.5f);


        if (GameController.instance.myParticipantId == participantId)        
        {
			AchievementData.Instance.ResetAchievement ();
			UIManager.instance.onGameOver("You","Replay");

        }
        else
        {
            GameController.instance.Trackid--;
            if (GameController.instance.Trackid >= 0)
            {
				AchievementData.Instance.Winagame = 1;
				UIManager.instance.onGameOver(participantId, "Next");
                foreach (var pair in allPlayers)
                {
					BotControlScript sc = pair.Value;
                    sc.SitOff();
                    sc.gameObject.GetComponent<PlayerLevelManager>().Changescore += 10;
                }
                yield return new WaitForSeconds(2f);
                Destroy(TrackController.instance.currentTrack);
                Destroy(TrackController.instance.CombineTrack);
                GameController.instance.InitTrack();
            }
            else
            {
				AchievementData.Instance.Championlevel1 = 1;
				AchievementData.Instance.Won2gameinraw+=1;
				AchievementData.Instance.Won3gameinraw+=1;
				AchievementData.Instance.Won4gameinraw+=1;

				AchievementData.Instance.Wonchampionshiptwice += 1;
                UIManager.instance.onGameOver(lastPlayerName, "Win");
            }
        }
        AdmobController.Instance.OnGameOver();
        GameController.instance.EndMultiPlayerGame(participantId);
    }

    /// <summary>
    /// Logs the death, then waits 1.5 s before removing the bot. A loss is the local player's when
    /// the bot's name equals the saved Name.
    /// </summary>
    IEnumerator OnSetGameover(BotControlScript sc,int i)
    {
        MyAnalytics.Instance.LogEvent("Gameover","PlayerDead",sc.gameObject.name,1);
        yield return new WaitForSeconds(1.5f);
        allPlayers.Remove(playersName[i]);
        Destroy(sc.gameObject);
        // Destroy takes effect at the end of the frame. Waiting one frame keeps the eliminated bot
        // out of the later FindGameObjectsWithTag.
        yield return null;
        if (playersName[i] == PlayerPrefs.GetString("Name"))
        {
            UIManager.instance.onGameOver(playersName[i], "Replay");
            ClearData();
        }
        else
        {
            GameController.instance.Trackid--;
            if (GameController.instance.Trackid >= 0)
            {
				UIManager.instance.onGameOver(playersName[i], "Next");
				GameObject[] gos=GameObject.FindGameObjectsWithTag ("Player");
				yield return null;
				for (int j = 0; j < gos.Length; j++) {
					gos[j].GetComponent<BotControlScript>().SitOff();
					gos[j].GetComponent<PlayerLevelManager>().Changescore += 10;
				}

                yield return new WaitForSeconds(2f);
                Destroy(TrackController.instance.currentTrack);
                Destroy(TrackController.instance.CombineTrack);
                // Lets the old tracks be destroyed before InitTrack builds the next one.
                yield return null;
                GameController.instance.InitTrack();
            }
            else
            {
                UIManager.instance.onGameOver(lastPlayerName, "Win");
            }
        }
        AdmobController.Instance.OnGameOver();
    }

    /// <summary>
    /// Destroys every Player-tagged object, the current and combined tracks and the background. It
    /// also clears TrackController's chairs and points and this round's three collections.
    /// </summary>
    public void ClearData()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            Destroy(players[i]);
        }
        TrackController.instance.chairs.Clear();
        TrackController.instance.points.Clear();
        Destroy(TrackController.instance.currentTrack);
        Destroy(TrackController.instance.CombineTrack);
        Destroy(GameController.instance.currentBG);
        allPlayers.Clear();
        playersName.Clear();
		playerInChair.Clear ();
    }

    /// <summary>
    /// Redraws by recursion until it finds a name not in allPlayers. So playersName must hold at
    /// least one name that is not yet placed.
    /// </summary>
    private int GetRandomNumber()
    {
        int value = Random.Range(0,playersName.Count);
        if (allPlayers.ContainsKey(playersName[value]))
        {
            value = GetRandomNumber();
        }
        return value;
    }

    /// <summary>
    /// Shows 3, 2 and 1 for one second each, setting the scale to zero before each animation, then
    /// shows Go!!! for half a second. The fourth decrement brings count to 0, so the start block
    /// runs after 3.5 s.
    /// </summary>
    IEnumerator CountDownTimer()
    {
        UIManager.instance.countDownText.gameObject.SetActive(true);
        UIManager.instance.countDownText.gameObject.transform.localScale=Vector3.zero;
        int count=3;
        UIManager.instance.countDownText.text = count.ToString();
        UIManager.CountDownAnimation(UIManager.instance.countDownText.gameObject);
        yield return new WaitForSeconds(1f);
        UIManager.instance.countDownText.gameObject.transform.localScale=Vector3.zero;
        count--;
        UIManager.instance.countDownText.text = count.ToString();
        UIManager.CountDownAnimation(UIManager.instance.countDownText.gameObject);
        yield return new WaitForSeconds(1f);
        UIManager.instance.countDownText.gameObject.transform.localScale=Vector3.zero;
        count--;
        UIManager.instance.countDownText.text = count.ToString();
        UIManager.CountDownAnimation(UIManager.instance.countDownText.gameObject);
        yield return new WaitForSeconds(1f);
        UIManager.instance.countDownText.text = "Go!!!";
        yield return new WaitForSeconds(0.5f);
        count--;
        if (count <= 0)
        {
            UIManager.instance.countDownText.gameObject.SetActive(false);
            UIManager.instance.joyStick.gameObject.SetActive(true);
            OnGameStart();
            GameController.instance.myPlayer.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every bot gets animation speed 1.5 and speed 1, and its isReserved is cleared. Movement and
    /// AI are switched on only while the popup is closed, so a pause made during the countdown
    /// still holds.
    /// </summary>
    void OnGameStart()
    {
        TrackController.instance.SetTrackOn();
        foreach (var pair in allPlayers)
        {
            BotControlScript sc = pair.Value;
            sc.animSpeed = 1.5f;
            sc.isReserved = false;

            if(!UIManager.instance.PopupPanel.activeSelf)
                sc.isGameStart = true;
            sc.speed = 1f;
            SimpleAI aiMove = sc.gameObject.GetComponent<SimpleAI>();
            if (aiMove.enabled)
            {
                if(!UIManager.instance.PopupPanel.activeSelf)
                    aiMove.isMove = true;
            }
        }
    }
}
