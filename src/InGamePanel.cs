using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGamePanel : MonoBehaviour {

    public GameObject pauseButton;

	/// <summary>
	/// The pause button shows only in offline mode. If the "Mode" key is missing, the button keeps
	/// whatever state it had.
	/// </summary>
	void OnEnable () {
        UIManager.instance.PopupPanel.SetActive(false);
        if (PlayerPrefs.HasKey("Mode"))
        {
            string mode = PlayerPrefs.GetString("Mode");
            if (mode.Equals("offline"))
            {
                pauseButton.SetActive(true);
            }
            else
            {
                pauseButton.SetActive(false);
            }
        }
        StartCoroutine(CheckForBackButton());
	}

    /// <summary>
    /// Polls the back key every frame while the panel is enabled: it pauses where the pause button
    /// shows, and online it only opens the popup, as the match goes on.
    /// </summary>
    IEnumerator CheckForBackButton()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonClicked();
            }
            yield return null;
        }
    }



	public void OnBackButtonClicked()
	{
		if (pauseButton.activeSelf)
			OnPauseButtonClicked ();
		else
			UIManager.instance.PopupPanel.SetActive(true);
	}

    /// <summary>
    /// Freezes the runners and their animators and sets timeScale to 0. Anything that resumes play
    /// must undo all three.
    /// </summary>
    public void OnPauseButtonClicked()
    {
		
		GameController.instance.bgMusic.Pause ();
        UIManager.instance.PopupPanel.SetActive(true);
        GameObject[] gos=GameObject.FindGameObjectsWithTag ("Player");
		for (int i = 0; i < gos.Length; i++) {
			gos[i].GetComponent<BotControlScript> ().isGameStart = false;
			gos[i].GetComponent<Animator> ().speed = 0;
		}
        Time.timeScale = 0;
    }

}
