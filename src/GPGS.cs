/*
 * Connects Google Play Games to the game. It keeps received invitations, accepts or declines them,
 * creates rooms, and exchanges short text messages with the room. As the room listener, it passes
 * the connected participant ids to GameController.OnRoomConnected. Incoming pose and animator
 * messages go to the sender's runner in Off_GameController.allPlayers. Out messages and departures
 * go to GameController.OnPlayerOut. One instance lives across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class GPGS : MonoBehaviour, RealTimeMultiplayerListener {
    public static GPGS instance;
    /// <summary>
    /// Invitations in arrival order, with their inviter images keyed by invitation id; accepting or
    /// declining removes from both.
    /// </summary>
    public List<Invitation> allInvitation = new List<Invitation>();
    public Dictionary<string, Texture2D> allImage = new Dictionary<string, Texture2D>();

    void Awake()
    {
        // The first instance wins: it survives scene loads and registers the invitation delegate
        // once, and later copies destroy themselves.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            PlayGamesPlatform.Activate();
            PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnInvitationReceived);
        }
        else
            Destroy(gameObject);
    }

    public bool IsAuthenticate() { return PlayGamesPlatform.Instance.IsAuthenticated(); }

    public void TrySlientSignIn()
    {
        // The true argument asks for silent sign-in; the outcome is only logged.
        PlayGamesPlatform.Instance.Authenticate((bool success) => {
            Debug.Log(success ? "Signed in to Google Play Games" : "Google Play Games sign-in failed");
        }, true);
    }

    public void LeaveRoom() { PlayGamesPlatform.Instance.RealTime.LeaveRoom(); }

    public string GetMyParticipantId()
    {
        Participant self = PlayGamesPlatform.Instance.RealTime.GetSelf();
        return self == null ? null : self.ParticipantId;
    }

    void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
        allInvitation.Add(invitation);
        // A repeated invitation id overwrites the stored image but adds a second list entry.
        allImage[invitation.InvitationId] = invitation.Inviter.Player.image;
    }

    public void AcceptInvitation(string id)
    {
        Invitation inv = allInvitation.Find(i => i.InvitationId == id);
        allInvitation.Remove(inv);
        allImage.Remove(id);
        // Marks the game as not automatched and adopts the invitation's variant when the
        // invitation is still held. The accept is sent either way, with this object as the room
        // listener.
        GameController.instance.isAutomatch = false;
        if (inv != null)
            GameController.instance.playGameVariation = (int)inv.Variant;
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(id, this);
    }

    public void DeclineInvitation(string id)
    {
        allInvitation.RemoveAll(i => i.InvitationId == id);
        allImage.Remove(id);
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(id);
    }

    public void CreateRoom(int opponents, int variant, bool automatch)
    {
        // Minimum and maximum opponents are both the given count. Automatch fills the room with
        // strangers; otherwise the invitation screen picks the players.
        if (automatch)
            PlayGamesPlatform.Instance.RealTime.CreateQuickGame((uint)opponents, (uint)opponents, (uint)variant, this);
        else
            PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen((uint)opponents, (uint)opponents, (uint)variant, this);
    }

    /// <summary>
    /// Pose is sent unreliably; animator and out messages are sent reliably. SendMyUpdate(1, 0, 2,
    /// 0, 90, 0) sends "P 1 0 2 0 90 0".
    /// </summary>
    public void SendMyUpdate(float x, float y, float z, float rx, float ry, float rz) { Send(false, "P", x, y, z, rx, ry, rz); }

    /// <summary>
    /// Bools become 1 or 0, so SendAnimatorData(0.5, -1, true, false, 2) sends "A 0.5 -1 1 0 2".
    /// </summary>
    public void SendAnimatorData(float speed, float dir, bool sit, bool wave, int trigger) { Send(true, "A", speed, dir, sit ? 1 : 0, wave ? 1 : 0, trigger); }

    public void SendOut(string participantId) { Send(true, "O", participantId); }

    void Send(bool reliable, params object[] parts)
    {
        // The invariant culture keeps the decimal point a dot on every device, matching the parse
        // on receipt.
        string msg = string.Join(" ", parts.Select(p => System.Convert.ToString(p, CultureInfo.InvariantCulture)));
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, Encoding.UTF8.GetBytes(msg));
    }

    public void OnRoomConnected(bool success)
    {
        // A failed connection is only logged; GameController is not told.
        if (!success)
        {
            Debug.Log("Could not connect to the room");
            return;
        }
        List<string> ids = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants().Select(p => p.ParticipantId).ToList();
        GameController.instance.OnRoomConnected(ids, GetMyParticipantId());
    }

    public void OnLeftRoom() { Debug.Log("Left the room"); }

    public void OnParticipantLeft(Participant participant) { GameController.instance.OnPlayerOut(participant.ParticipantId); }

    // "P x y z rx ry rz" pose, "A speed dir sit wave trigger" animator, "O id" a participant is out.
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        string[] m = Encoding.UTF8.GetString(data).Split(' ');
        // Out messages are handled before the sender lookup, so they apply whether or not the
        // sender has a runner.
        if (m[0] == "O")
        {
            GameController.instance.OnPlayerOut(m[1]);
            return;
        }
        BotControlScript runner;
        // Messages from senders without a runner are dropped.
        if (!Off_GameController.Instance.allPlayers.TryGetValue(senderId, out runner))
            return;
        // Every word after the tag is parsed as a float, including the animator's integer trigger.
        float[] f = m.Skip(1).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        PlayerData pd = runner.GetComponent<PlayerData>();
        // Nonzero flags decode to true, so "A 0.5 -1 1 0 2" sets sit on, wave off and trigger 2;
        // other tags are ignored.
        if (m[0] == "P")
            pd.SetPlayerInformation(f[0], f[1], f[2], f[3], f[4], f[5]);
        else if (m[0] == "A")
            pd.SetAnimator(f[0], f[1], f[2] != 0, f[3] != 0, (int)f[4]);
    }
}
