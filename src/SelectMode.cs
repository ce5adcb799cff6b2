/*
 * Mode chooser: it saves online or offline in the Mode preference, which Mode.cs reads later,
 * shows the loading panel and loads the Empty scene asynchronously. Online play requires Google
 * Play Games sign-in; without it, a silent sign-in is tried and nothing else happens. Escape opens
 * the exit panel.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;

public class SelectMode : MonoBehaviour {
    /// <summary>
    /// Set in Awake so that StartPanel can trigger the online path.
    /// </summary>
    public static SelectMode Instance;
    void Awake() { Instance = this; }
    void OnEnable()
    {
        // Started again on each enable because deactivation stops coroutines.
        StartCoroutine(CheckForBackButton());    
    }
    void Start()
    {
        MyAnalytics.Instance.LogScreen("Main Screen");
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
    public void OnOnlineButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        if (GPGS.instance.IsAuthenticate())
        {
            UIManager.instance.SelectModePanel.SetActive(false);
            PlayerPrefs.SetString("Mode", "online");
            UIManager.instance.LoadingPanel.SetActive(true);
            AsyncLoading.Instance.LoadAyncScene("Empty");
        }
        else
        {
            GPGS.instance.TrySlientSignIn();
        }
    }

    public void OnOfflineButtonClicked()
    {
        SoundController.Instance.ButtonClick();
        UIManager.instance.SelectModePanel.SetActive(false);
        PlayerPrefs.SetString("Mode", "offline");
        UIManager.instance.LoadingPanel.SetActive(true);
        AsyncLoading.Instance.LoadAyncScene("Empty");
    }
}
