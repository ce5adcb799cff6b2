/*
 * Builds each scene's object tree in code. Register lists the scenes in build-index order, each
 * paired with a builder action. Start gets the splash, how-to-play and menu panels. Empty gets the
 * game: a GameController, a pool of nine runners, and the in-game, game-over and invitation
 * panels. Main and Settings build nothing. Both builders add the shared managers and place every
 * panel under an object named Canvas, which Program.Show reads. The builders also fill the fields
 * the game's components read, such as UIManager's panels and the OfflineGameStart runner pool.
 */
using UnityEngine;
using UnityEngine.UI;

// The Unity player's part: each scene's objects, built in code, named after the fields and classes that use them.
public static class Scenes
{
    /// <summary>
    /// One runner is made per name, so the pool holds nine. This order is pool order: online,
    /// GameController gives runner i to the i-th sorted participant.
    /// </summary>
    static readonly string[] names = { "Alex", "Bella", "Chen", "Dana", "Eli", "Fay", "Gus", "Hana", "Ivan" };

    public static void Register()
    {
        // Cleared first so a second Start does not add duplicate entries. List position is the
        // build index, so Start must stay first for LoadScene(0).
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Start", BuildStart));
        Engine.Scenes.Add(("Empty", BuildGame));
        Engine.Scenes.Add(("Main", () => { }));
        Engine.Scenes.Add(("Settings", () => { }));
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        // SetParent with worldPositionStays false keeps the local transform as created.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Deactivated after parenting; objects stay active unless asked otherwise.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Panels start inactive unless asked, so only the panels meant to show at load appear in
    /// Program.Show.
    /// </summary>
    static GameObject Panel<T>(GameObject canvas, string name, bool active = false) where T : Component
    {
        return Add<T>(name, canvas, active).gameObject;
    }

    static Text Label(string name, GameObject parent, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    static GameObject Cam(Vector3 pos, Vector3 euler)
    {
        GameObject cam = Go("Main Camera");
        // Tagged MainCamera so Unity's Camera.main lookup finds it.
        cam.tag = "MainCamera";
        cam.transform.position = pos;
        cam.transform.rotation = Quaternion.Euler(euler);
        // Size 5 is also the size CameraFollow.CameraZoomIn restores.
        cam.AddComponent<Camera>().orthographicSize = 5;
        return cam;
    }

    /// <summary>
    /// Managers shared by both scenes. GPGS keeps its first instance across loads and destroys the
    /// copy made on a later build.
    /// </summary>
    static void Managers()
    {
        Add<TrackController>("TrackController");
        Add<GPGS>("GPGS");
        Add<MyFB>("MyFB");
        SoundController sc = Add<SoundController>("SoundController");
        // SoundController gets its own AudioSource on the same object, next to the clips loaded
        // from Resources.
        sc.gameObject.AddComponent<AudioSource>();
        sc.buttonClick = Resources.Load<AudioClip>("Sounds/ButtonClick");
        sc.ripple = Resources.Load<AudioClip>("Sounds/Ripple");
        sc.popUp = Resources.Load<AudioClip>("Sounds/PopUp");
        Add<AsyncLoading>("AsyncLoading");
        Add<MyAnalytics>("MyAnalytics");
        Add<AdmobController>("AdmobController");
        Add<AchievementHandler>("AchievementHandler");
        Add<AchievementData>("AchievementData");
        Add<RoundEventHandler>("RoundEventHandler");
    }

    static void BuildStart()
    {
        Cam(new Vector3(0, 20, -20), new Vector3(45, 0, 0));
        UIManager ui = Add<UIManager>("UIManager");
        Managers();
        AIscene ai = Add<AIscene>("AIscene");

        GameObject canvas = Go("Canvas");
        ui.startPanel = Panel<StartPanel>(canvas, "startPanel");
        ui.GoogleButton = Add<Button>("GoogleButton", ui.startPanel);
        ui.FBButton = Add<Button>("FBButton", ui.startPanel);
        ui.SelectModePanel = Panel<SelectMode>(canvas, "SelectModePanel");
        ui.LoadingPanel = Panel<LoadingPanel>(canvas, "LoadingPanel");
        // Splash and how-to-play are the only panels active at start; the splash panel gets its
        // slider as a child.
        ui.SplashScreenPanel = Panel<SplashScreen>(canvas, "SplashScreenPanel", true);
        ui.SplashScreenPanel.GetComponent<SplashScreen>().myslider = Add<Slider>("myslider", ui.SplashScreenPanel);
        ui.HowtoPlay = Panel<HowToPlay>(canvas, "HowtoPlay", true);
        ui.HowtoPlay.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        // AIscene and UIManager share the same HowtoPlay object.
        ai.panel = ui.HowtoPlay;
        ui.ExitPanel = Panel<ExitPanel>(canvas, "ExitPanel");
    }

    static void BuildGame()
    {
        // The game camera follows the local runner through CameraFollow.
        Cam(new Vector3(0, 20, -20), new Vector3(45, 0, 0)).AddComponent<CameraFollow>();
        UIManager ui = Add<UIManager>("UIManager");
        GameController gc = Add<GameController>("GameController");
        // A looping music source, which Program.Show reports as playing or stopped.
        gc.bgMusic = gc.gameObject.AddComponent<AudioSource>();
        gc.bgMusic.clip = Resources.Load<AudioClip>("Sounds/Music");
        gc.bgMusic.loop = true;
        Add<Off_GameController>("Off_GameController");
        Managers();
        CoinManager coins = Add<CoinManager>("CoinManager");
        Add<LeaderboardUI>("LeaderboardUI");

        Mode mode = Add<Mode>("Mode");
        // The pool component is added disabled; its players list is the runner pool GameController
        // reads through OfflineGameStart.Instance.
        mode.players = mode.gameObject.AddComponent<OfflineGameStart>();
        mode.players.enabled = false;
        // Runners are created inactive; GameController activates them for an online room.
        foreach (string n in names) mode.players.players.Add(Runner(n));

        GameObject canvas = Go("Canvas");
        // PlayPanel has no panel component and is built active, so it shows at load.
        ui.PlayPanel = Go("PlayPanel", canvas);
        Add<Buttonanimation>("PlayButton", ui.PlayPanel);
        ui.GrpPlayPanel = Panel<GroupPlayPanel>(canvas, "GrpPlayPanel");
        ui.CreateGrpPanel = Panel<LevelSelectionPanel>(canvas, "CreateGrpPanel");
        ui.CreateGrpPanel.AddComponent<ToggleGroupControl>();
        // Three toggles carrying the values 0, 1 and 2, named Toggle0 to Toggle2 for Program's
        // toggle command.
        for (int i = 0; i < 3; i++)
        {
            Toggle t = Add<Toggle>("Toggle" + i, ui.CreateGrpPanel);
            t.gameObject.AddComponent<ToggleValue>().toggleValue = i;
        }
        ui.PlayVariationPanel = Panel<ChairSelectionPanel>(canvas, "PlayVariationPanel");

        ui.InGamePanel = Panel<InGamePanel>(canvas, "InGamePanel");
        ui.InGamePanel.GetComponent<InGamePanel>().pauseButton = Add<Button>("pauseButton", ui.InGamePanel).gameObject;
        // The countdown text, move text and joystick start hidden inside the in-game panel.
        ui.countDownText = Label("countDownText", ui.InGamePanel, false);
        ui.MoveText = Label("MoveText", ui.InGamePanel, false);
        ui.joyStick = Add<Image>("joyStick", ui.InGamePanel, false);

        // The game-over panel starts hidden. Inside it, the next button and the coin popup also
        // start hidden, and CoinManager switches the popup.
        ui.GameOverPanel = Go("GameOverPanel", canvas, false);
        ui.gameOverText = Label("gameOverText", ui.GameOverPanel);
        ui.replayButton = Add<Button>("replayButton", ui.GameOverPanel);
        ui.nextButton = Add<Button>("nextButton", ui.GameOverPanel, false);
        coins.coinPopup = Panel<CoinPopup>(ui.GameOverPanel, "CoinPopup");
        coins.coinText = Label("coinText", coins.coinPopup);

        ui.JoinInvitaionPanel = Panel<JoinInvitaion>(canvas, "JoinInvitaionPanel");
        JoinInvitaion join = ui.JoinInvitaionPanel.GetComponent<JoinInvitaion>();
        join.content = Add<RectTransform>("content", ui.JoinInvitaionPanel);
        // The invitation row is built once and kept in the static row, so later game-scene builds
        // reuse it.
        join.InvitationPrefab = row != null ? row : row = InvitationRow();

        ui.LoadingScreenPanel = Panel<LoadingPanel>(canvas, "LoadingScreenPanel");
        ui.PopupPanel = Panel<PopUpsPanel>(canvas, "PopupPanel");
    }

    /// <summary>
    /// Static, so it keeps its value across scene loads.
    /// </summary>
    static GameObject row;

    static GameObject InvitationRow()
    {
        // Passed through Engine.Asset and used as JoinInvitaion's InvitationPrefab. Accept and
        // Decline each carry InvitationButtons.
        GameObject r = Engine.Asset(Add<RectTransform>("InvitationPrefab").gameObject);
        Add<Image>("Image", r);
        Label("Text", r);
        Add<Button>("Accept", r).gameObject.AddComponent<InvitationButtons>();
        Add<Button>("Decline", r).gameObject.AddComponent<InvitationButtons>();
        return r;
    }

    static GameObject Runner(string name)
    {
        // Each runner is inactive and tagged Player, with its own animator, physics body and 1x2x1
        // box collider.
        GameObject r = Go(name, null, false);
        r.tag = "Player";
        r.AddComponent<Animator>();
        r.AddComponent<Rigidbody>();
        r.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        r.AddComponent<BotControlScript>();
        r.AddComponent<SimpleAI>();
        r.AddComponent<PlayerData>();
        r.AddComponent<PlayerLevelManager>();
        r.AddComponent<AnimTriggers>();
        // Its children are a hidden Marker, a flag sprite sized by FlagSetter, a text-mesh level
        // indicator, and a body mesh using the Materials/Body material.
        Go("Marker", r, false);
        GameObject flag = Add<SpriteRenderer>("Flag", r).gameObject;
        flag.AddComponent<FlagSetter>();
        Add<TextMesh>("LevelIndicator", r).gameObject.AddComponent<LevelIndicator>();
        Add<SkinnedMeshRenderer>("Body", r).material = Resources.Load<Material>("Materials/Body");
        return r;
    }
}
