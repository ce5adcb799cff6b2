/*
 * Adds coins to the saved "Coins" total, 10 per round and 50 per level, and shows the amount in
 * the coin popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour
{
    public static CoinManager Instance;
    public GameObject coinPopup;
    public Text coinText;

    void Awake()
    {
        Instance = this;
    }

    public void OnRoundComplete()
    {
        AddCoins(10);
    }

    public void OnLevelCompleted()
    {
        AddCoins(50);
    }

    void AddCoins(int coins)
    {
        // Adds to the saved total, so 40 plus a level's 50 stores 90.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
        coinText.text = "+" + coins;
        // Off then on, so CoinPopup pops again each time.
        coinPopup.SetActive(false);
        coinPopup.SetActive(true);
    }
}
