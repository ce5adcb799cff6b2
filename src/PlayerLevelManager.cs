/*
 * Holds a runner's level score. Every runner starts from the saved "Level"; setting the score
 * updates the indicator, and only the local runner saves it back.
 */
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
            if (GetComponent<BotControlScript>().IsLocal())
                PlayerPrefs.SetInt("Level", value);
        }
    }
}
