/*
 * Keeps achievement counters in PlayerPrefs and reports an achievement to AchievementHandler once
 * its counter reaches a threshold. Each property stores under its own name through
 * CallerMemberName, so Won3gameinraw uses the key "Won3gameinraw".
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class AchievementData : MonoBehaviour {
    public static AchievementData Instance;

    void Awake() { Instance = this; }

    /// <summary>
    /// Thresholds are 1 for a first win and champion level 1, 2 to 4 for win streaks, and 2 for
    /// championships.
    /// </summary>
    public int Winagame { get { return Get(); } set { Set(value, 1, () => AchievementHandler.Instance.WonaGameAchievement()); } }
    public int Championlevel1 { get { return Get(); } set { Set(value, 1, () => AchievementHandler.Instance.ChampionLevel1()); } }
    public int Won2gameinraw { get { return Get(); } set { Set(value, 2, () => AchievementHandler.Instance.Won2GameInRaw()); } }
    public int Won3gameinraw { get { return Get(); } set { Set(value, 3, () => AchievementHandler.Instance.Won3GameInRaw()); } }
    public int Won4gameinraw { get { return Get(); } set { Set(value, 4, () => AchievementHandler.Instance.Won4GameInRaw()); } }
    public int Wonchampionshiptwice { get { return Get(); } set { Set(value, 2, () => AchievementHandler.Instance.WonChampionShipTwice()); } }

    public void ResetAchievement()
    {
        // Only the streak counters are cleared; zero is below every mark, so nothing is reported.
        Won2gameinraw = 0;
        Won3gameinraw = 0;
        Won4gameinraw = 0;
    }

    int Get([CallerMemberName] string key = null) { return PlayerPrefs.GetInt(key); }

    // The key is the property's name; reaching the mark reports the achievement.
    void Set(int value, int mark, System.Action report, [CallerMemberName] string key = null)
    {
        PlayerPrefs.SetInt(key, value);
        // Reports on every set at or above the mark, not only on the first crossing: setting
        // Won2gameinraw to 2 and then to 3 reports twice.
        if (value >= mark) report();
    }
}
