// Stand-in for the Google Play Games plugin: a plain stand-in for the games service (sign-in services and a game's server).
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance = new PlayGamesPlatform();
        public static PlayGamesPlatform Instance { get { return instance; } }
        public readonly RealTimeMultiplayerClient RealTime = new RealTimeMultiplayerClient();
        public readonly EventsClient Events = new EventsClient();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>(); // host's part
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>(); // host's part
        bool authenticated;
        InvitationReceivedDelegate invitationDelegate;

        public static PlayGamesPlatform Activate() { return instance; }

        // host's part: a fresh service (signed out, nothing kept); the app's invitation delegate stays registered.
        public static void Reset()
        {
            var d = instance.invitationDelegate;
            instance = new PlayGamesPlatform();
            instance.invitationDelegate = d;
            PlayGamesPump.Clear();
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            // Signs in at once and reports success whatever silent is; the real plugin signs in
            // asynchronously and can fail.
            authenticated = true;
            callback(true);
        }

        public bool IsAuthenticated() { return authenticated; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (authenticated && (!scores.TryGetValue(board, out best) || score > best)) scores[board] = score;
            callback(authenticated);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (authenticated) achievements[achievementId] = progress;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            // Only logs the board; the real plugin opens the leaderboard screen.
            Debug.Log("Showing leaderboard " + board);
        }

        public void RegisterInvitationDelegate(InvitationReceivedDelegate d) { invitationDelegate = d; }

        // host's part: another player invites the local one.
        public void AddInvitation(string id, string inviterName, uint variant = 0)
        {
            var inv = new Invitation(id, new Participant("p1", inviterName), variant);
            RealTime.invitations[id] = inv;
            if (invitationDelegate != null) invitationDelegate(inv, false);
        }
    }

    class PlayGamesPump : MonoBehaviour
    {
        static PlayGamesPump pump;
        readonly List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();

        public static void Later(Action a)
        {
            if (pump == null)
            {
                var go = new GameObject("PlayGamesPlatform");
                DontDestroyOnLoad(go);
                pump = go.AddComponent<PlayGamesPump>();
            }
            pump.due.Add(new KeyValuePair<float, Action>(Time.time, a));
        }

        public static void Clear() { if (pump != null) pump.due.Clear(); }

        void Update()
        {
            foreach (var d in due.FindAll(d => Time.time > d.Key || Time.timeScale == 0))
            {
                due.Remove(d);
                d.Value();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class EventsClient
    {
        public readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>(); // host's part

        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            ulong n;
            counts.TryGetValue(eventId, out n);
            if (PlayGamesPlatform.Instance.IsAuthenticated()) counts[eventId] = n + stepsToIncrement;
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player
    {
        public string userName;
        public Texture2D image = new Texture2D(1, 1);
    }

    public class Participant
    {
        public readonly string ParticipantId;
        public readonly Player Player;
        public Participant(string id, string name) { ParticipantId = id; Player = new Player { userName = name }; }
    }

    public class Invitation
    {
        public readonly string InvitationId;
        public readonly Participant Inviter;
        public readonly uint Variant;
        public Invitation(string id, Participant inviter, uint variant) { InvitationId = id; Inviter = inviter; Variant = variant; }
    }

    public interface RealTimeMultiplayerListener
    {
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public class RealTimeMultiplayerClient
    {
        public readonly List<byte[]> sent = new List<byte[]>(); // host's part
        public readonly Dictionary<string, Invitation> invitations = new Dictionary<string, Invitation>(); // host's part
        List<Participant> room;
        bool connected;
        RealTimeMultiplayerListener listener;

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
        {
            // Fills the room with the local player and exactly maxOpponents made-up players, and
            // ignores minOpponents and variant, where the real service matches real players.
            var ps = new List<Participant> { new Participant("p0", "You") };
            for (int i = 1; i <= maxOpponents; i++) ps.Add(new Participant("p" + i, "Player " + i));
            Open(ps, l);
        }

        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener l)
        {
            // Shows no invitation screen, unlike the real plugin, and opens the same room a quick
            // game would.
            CreateQuickGame(minOpponents, maxOpponents, variant, l);
        }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener l)
        {
            Invitation inv;
            if (invitations.TryGetValue(invitationId, out inv)) invitations.Remove(invitationId);
            Open(inv == null ? null : new List<Participant> { new Participant("p0", "You"), inv.Inviter }, l);
        }

        public void DeclineInvitation(string invitationId) { invitations.Remove(invitationId); }

        // The room connects on the next frame; it fails when signed out or the invitation is unknown.
        void Open(List<Participant> ps, RealTimeMultiplayerListener l)
        {
            listener = l;
            room = ps;
            connected = false;
            // The connection result is deferred to PlayGamesPump's Update rather than given during
            // the call, and it is dropped if the room was left or replaced in the meantime.
            PlayGamesPump.Later(() =>
            {
                if (room != ps) return;
                connected = ps != null && PlayGamesPlatform.Instance.IsAuthenticated();
                if (!connected) room = null;
                l.OnRoomConnected(connected);
            });
        }

        public Participant GetSelf() { return room == null ? null : room[0]; }

        public List<Participant> GetConnectedParticipants() { return connected ? new List<Participant>(room) : new List<Participant>(); }

        /// <summary>
        /// Only records the bytes while connected; nothing reaches other players, as it would
        /// through the real service.
        /// </summary>
        public void SendMessageToAll(bool reliable, byte[] data) { if (connected) sent.Add(data); }

        public void LeaveRoom()
        {
            if (room == null) return;
            room = null;
            connected = false;
            listener.OnLeftRoom();
        }

        // host's part: a message from a participant of the room.
        public void Deliver(string senderId, byte[] data)
        {
            if (connected) listener.OnRealTimeMessageReceived(true, senderId, data);
        }

        // host's part: a participant leaves the room.
        public void Disconnect(string participantId)
        {
            Participant p = connected ? room.Find(x => x.ParticipantId == participantId) : null;
            if (p == null) return;
            room.Remove(p);
            listener.OnParticipantLeft(p);
        }
    }
}
