/*
 * Enables the assigned OfflineGameStart only when the saved Mode preference equals offline;
 * otherwise it is left as it is.
 */
using UnityEngine;

public class Mode : MonoBehaviour {
	public OfflineGameStart players;

	void Start () {
	if(PlayerPrefs.HasKey("Mode"))
    {
        string mode = PlayerPrefs.GetString("Mode");
        if(mode.Equals("offline"))
        {
            
            players.enabled = true;
        }
    }
	}
}
