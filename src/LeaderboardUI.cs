/*
 * When the scene starts, posts the speed saved under "slidervalue" to the leaderboard, or 0 if no
 * value has been saved.
 */
using UnityEngine;

public class LeaderboardUI : MonoBehaviour
{
   
    void Start()
    {
        int speed = 0; 
        if (PlayerPrefs.HasKey("slidervalue")) { 
        speed = PlayerPrefs.GetInt("slidervalue");                 
        UIManager.instance.PostScoretoLeaderboard(speed);         
        
        }
        else
        {               

            UIManager.instance.PostScoretoLeaderboard(speed);
        }
    }
}
