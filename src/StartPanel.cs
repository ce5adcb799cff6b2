/*
 * Start-screen watcher: three coroutines begun in Start check every frame. One opens the exit
 * panel on Escape, and two check Google Play Games and Facebook sign-in. A detected sign-in
 * replaces the start panel with the mode chooser.
 */
using UnityEngine;
using System.Collections;

public class StartPanel : MonoBehaviour {

	void Start () {
        StartCoroutine(CheckForLoginGoogle());
        StartCoroutine(CheckForLoginFB());
        StartCoroutine(CheckForBackButton());
	}
    IEnumerator CheckForBackButton()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIManager.instance.ExitPanel.SetActive(true);
            }
            yield return null;
        }
    }
    IEnumerator CheckForLoginGoogle()
    {
        while (true)
        {
            if (GPGS.instance.IsAuthenticate())
            {

                UIManager.instance.startPanel.SetActive(false);
                UIManager.instance.SelectModePanel.SetActive(true);
                // Pending invitations skip the mode choice and go straight to the online path,
                // which loads the Empty scene because the user is already authenticated here.
                if(GPGS.instance.allInvitation.Count >0)
                {
                    SelectMode.Instance.OnOnlineButtonClicked();
                }
                StopCoroutine(CheckForLoginGoogle());
            }
            else
            {
                StopCoroutine(CheckForLoginGoogle());
            }
              yield return null;
            
        }
    }
    IEnumerator CheckForLoginFB()
    {

        while (true)
        {
            // A Facebook login only opens the mode chooser; there is no invitation check.
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                UIManager.instance.startPanel.SetActive(false);
                UIManager.instance.SelectModePanel.SetActive(true);
                StopCoroutine(CheckForLoginFB());
            }
            else
            {
                StopCoroutine(CheckForLoginFB());
            }
            yield return null;
        }

    }
}
