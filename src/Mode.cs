using UnityEngine;

public class Mode : MonoBehaviour {
	public OfflineGameStart players;

	/// <summary>
	/// Runs the offline starter only when the saved mode is exactly "offline".
	/// </summary>
	void Start () {
	if(PlayerPrefs.HasKey("Mode"))
    {
        string a = PlayerPrefs.GetString("Mode");
        if(a.Equals("offline"))
        {
            
            players.enabled = true;
        }
    }
	}
}
