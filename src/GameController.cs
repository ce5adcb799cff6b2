/*
 * Sets up and tears down rounds, offline and online. Offline, OnOfflineGameStart takes runners
 * from the OfflineGameStart pool and hands off to Off_GameController. Online, GetTheme asks GPGS
 * for a room, and GPGS then calls OnRoomConnected, which gives each participant a runner from the
 * same pool and starts the countdown. OnPlayerOut and EndMultiPlayerGame take runners off the
 * track. OnlineGameover undoes the room setup and restores the pool's names.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public bool isAutomatch;
    public int playGameVariation;
    public int Trackid;
    public int maxPlayer;
    public bool isGameOver;
    public bool isMultiplayerReady;
    public Transform myPlayer;
    public string myParticipantId;
    public GameObject currentBG;
    public AudioSource bgMusic;

    static readonly string[] themes = { "Themes/BackyardTrack/", "Themes/BeachTrack/", "Themes/ParkTrack/" };
    /// <summary>
    /// The current theme path prefix: the background sprite loads from theme + "BG", and the track
    /// is built from the same prefix.
    /// </summary>
    string theme = themes[0];
    /// <summary>
    /// Set only by GetTheme and cleared at the next room connection, so it affects a single room.
    /// </summary>
    bool isRoomCreator;
    /// <summary>
    /// The pool's original names, saved before the runners are renamed to participant ids.
    /// </summary>
    List<string> poolNames;

    void Awake()
    {
        instance = this;
    }

    public void GetOfflineTheme()
    {
        PlayerPrefs.SetString("Mode", "offline");
        OnOfflineGameStart();
    }

    public void OnOfflineGameStart()
    {
        Off_GameController game = Off_GameController.Instance;
        game.ClearData();
        isMultiplayerReady = false;
        List<GameObject> pool = OfflineGameStart.Instance.players;
        foreach (GameObject p in pool)
            game.playersName.Add(p.name);
        // The first pool name becomes the default player name when none is saved.
        if (!PlayerPrefs.HasKey("Name"))
            PlayerPrefs.SetString("Name", pool[0].name);
        // The track index follows the pool size: nine runners give 7.
        Trackid = pool.Count - 2;
        theme = themes[Random.Range(0, themes.Length)];
        SetBG();
        InitTrack();
        game.SetOfflineTheme();
        // Relies on myPlayer being set by this point; the player's runner is steered by input, not
        // SimpleAI.
        myPlayer.GetComponent<SimpleAI>().enabled = false;
        UIManager.instance.SetOffAllPanel();
        game.CountDownStart();
    }

    public void GetTheme()
    {
        // The creator picks the theme and keeps its own Trackid when the room connects; maxPlayer
        // is passed as the opponent count.
        theme = themes[Random.Range(0, themes.Length)];
        isRoomCreator = true;
        GPGS.instance.CreateRoom(maxPlayer, playGameVariation, isAutomatch);
    }

    public void InitTrack()
    {
        TrackController.instance.InitTrack(theme, Trackid);
    }

    void SetBG()
    {
        Destroy(currentBG);
        currentBG = new GameObject("BG");
        currentBG.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(theme + "BG");
        currentBG.AddComponent<BGFitter>().SetBG();
    }

    // Called by GPGS when the room is connected; every peer sorts the ids so runner i is the same everywhere.
    public void OnRoomConnected(List<string> ids, string myId)
    {
        List<string> sorted = new List<string>(ids);
        // Ordinal sorting gives every device the same order, so runner, spawn point and name match
        // everywhere. For example, ids "b", "a", "c" sort to a, b, c, and pool[0] becomes "a" at
        // point 0.
        sorted.Sort(string.CompareOrdinal);
        isMultiplayerReady = true;
        isGameOver = false;
        myParticipantId = myId;
        if (!isRoomCreator)
            Trackid = sorted.Count - 2;
        isRoomCreator = false;
        SetBG();
        InitTrack();
        List<TrackPoints> points = TrackController.instance.points;
        List<GameObject> pool = OfflineGameStart.Instance.players;
        // Captured only once, before the first renaming, so later rooms do not save participant
        // ids as names.
        if (poolNames == null)
            poolNames = pool.ConvertAll(p => p.name);
        Off_GameController game = Off_GameController.Instance;
        game.allPlayers.Clear();
        game.playerInChair.Clear();
        // Participants beyond the pool size get no runner.
        for (int i = 0; i < sorted.Count && i < pool.Count; i++)
        {
            string id = sorted[i];
            GameObject runner = pool[i];
            runner.SetActive(true);
            runner.name = id;
            BotControlScript bot = runner.GetComponent<BotControlScript>();
            bot.participantId = id;
            bot.playerType = PlayerType.Player;
            bot.isGameStart = false;
            bot.SitOff();
            runner.GetComponent<PlayerData>().participantId = id;
            runner.GetComponent<SimpleAI>().enabled = false;
            // Spawn points are reused in turn when runners outnumber points.
            Transform point = points[i % points.Count].transform;
            runner.transform.position = point.position;
            runner.transform.rotation = point.rotation;
            game.allPlayers[id] = bot;
            if (id == myId)
                myPlayer = runner.transform;
        }
        UIManager.instance.SetOffAllPanel();
        game.CountDownStart();
    }

    // A runner is out (told by the room, or by EndMultiPlayerGame): take it off the track.
    public void OnPlayerOut(string id)
    {
        BotControlScript bot;
        // Unknown or already removed ids are ignored, so an out heard twice changes nothing more.
        if (Off_GameController.Instance.allPlayers.TryGetValue(id, out bot))
        {
            Off_GameController.Instance.allPlayers.Remove(id);
            if (bot != null)
                bot.gameObject.SetActive(false);
        }
    }

    public void EndMultiPlayerGame(string id)
    {
        // Broadcast to the room, then applied locally.
        GPGS.instance.SendOut(id);
        OnPlayerOut(id);
        // The game ends here when the local runner is out or Trackid is below zero.
        if (id == myParticipantId || Trackid < 0)
            isGameOver = true;
    }

    public void OnlineGameover()
    {
        isGameOver = false;
        isMultiplayerReady = false;
        isRoomCreator = false;
        TrackController.instance.SetTrackOff();
        Off_GameController game = Off_GameController.Instance;
        foreach (BotControlScript bot in game.allPlayers.Values)
        {
            if (bot != null)
                bot.gameObject.SetActive(false);
        }
        game.allPlayers.Clear();
        game.playerInChair.Clear();
        List<GameObject> pool = OfflineGameStart.Instance.players;
        // Names are restored by pool index; this is skipped when no room ever connected.
        for (int i = 0; poolNames != null && i < pool.Count; i++)
        {
            if (pool[i] != null)
                pool[i].name = poolNames[i];
        }
        Destroy(currentBG);
        GPGS.instance.LeaveRoom();
    }

    public void SetChairTriggerOff()
    {
        // Starts another round: the track goes off, the panels go off, and the countdown runs
        // again.
        TrackController.instance.SetTrackOff();
        UIManager.instance.SetOffAllPanel();
        Off_GameController.Instance.CountDownStart();
    }

    public void SetAnimationOff(GameObject go)
    {
        // Stops both drivers: with isGameStart false, BotControlScript leaves the animator at
        // Speed 0, and SimpleAI stops steering.
        go.GetComponent<BotControlScript>().isGameStart = false;
        go.GetComponent<Animator>().SetFloat("Speed", 0);
        go.GetComponent<SimpleAI>().isMove = false;
    }
}
