/*
 * Pause pop-up: enabling it plays a pop-up sound, and its buttons resume play, hand leaving over
 * to UIManager's replay handling, or return to the Start scene. Each button sets Time.timeScale
 * back to 1 first, because the time scale persists across scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUpsPanel : MonoBehaviour {

    void OnEnable()
    {
      SoundController.Instance.PopUp();  
    }

	public void OnCloseButtonClicked()
	{
        Time.timeScale = 1;
        GameController.instance.bgMusic.Play();
        SoundController.Instance.ButtonClick();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        
        // Every Player-tagged object must carry both BotControlScript and Animator, since both are
        // used without checks.
        foreach(GameObject p in players)
        {
            p.GetComponent<BotControlScript>().isGameStart = true;
            p.GetComponent<Animator>().speed = 1;
        }
		this.gameObject.SetActive (false);
	
	}
    public void OnLeaveGameButtonClicked()
    {
        Time.timeScale = 1;
        SoundController.Instance.ButtonClick();
        UIManager.instance.OnReplayButtonClicked();
    }

    public void OnMainMenuButtonClicked()
    {
        Time.timeScale = 1;
        SceneManager.UnloadScene("Main");
        SceneManager.LoadScene("Start");
    }
}
