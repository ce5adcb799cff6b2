/*
 * Counts each completed round by incrementing a Google Play Games event by one.
 */
using UnityEngine;
using GooglePlayGames;

public class RoundEventHandler : MonoBehaviour {
    public static RoundEventHandler Instance;

    void Awake() { Instance = this; }

    public void SendRoundCompleteEvent()
    {
        PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_ROUND_COMPLETE", 1);
    }
}
