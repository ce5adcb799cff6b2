using UnityEngine;

public class PlayerLevelManager : MonoBehaviour
{
    int score;

    void Awake()
    {
        score = PlayerPrefs.GetInt("Level");
    }

    public int Changescore
    {
        get { return score; }
        set
        {
            score = value;
            GetComponentInChildren<LevelIndicator>().SetText(value);
            BotControlScript bot = GetComponent<BotControlScript>();
            GameController gc = GameController.instance;
            if (gc.isMultiplayerReady ? bot.participantId == gc.myParticipantId : bot.playerType == PlayerType.Player)
                PlayerPrefs.SetInt("Level", value);
        }
    }
}
