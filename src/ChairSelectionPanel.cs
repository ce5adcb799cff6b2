/*
 * The back key closes this panel and reopens UIManager's play panel.
 */
using UnityEngine;

public class ChairSelectionPanel : MonoBehaviour {
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			this.gameObject.SetActive (false);
			UIManager.instance.PlayPanel.SetActive (true);
		}
	}
}
