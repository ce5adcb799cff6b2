/*
 * Unlocks Google Play Games achievements: a scene component exposes itself through a static field,
 * and each public method reports progress 100 for one fixed achievement identifier, discarding the
 * success flag.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class AchievementHandler : MonoBehaviour {

	/// <summary>
	/// Null until an instance runs Awake; if several exist, the last one awakened replaces earlier
	/// ones.
	/// </summary>
	public static AchievementHandler Instance;

	void Awake() {
		Instance = this;
	}
	
	public void WonaGameAchievement() {
		// In Play Games, a progress of 100 marks a standard achievement as fully unlocked; the
		// empty callback means a failed report goes unnoticed.
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WON_A_GAME", 100, (bool success) => {
			});
	}
	
	public void ChampionLevel1() {
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CHAMPION_LEVEL_1", 100, (bool success) => {
			});
	}
	
	public void Won2GameInRaw() {
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WON_2_IN_A_ROW", 100, (bool success) => {
			});
	}
	
	public void Won3GameInRaw() {
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WON_3_IN_A_ROW", 100, (bool success) => {
			});
	}
	
	public void Won4GameInRaw() {
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WON_4_IN_A_ROW", 100, (bool success) => {
			});
	}		
	
	public void WonChampionShipTwice() {
		PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_WON_CHAMPIONSHIP_TWICE", 100, (bool success) => {
			});
	}


}
