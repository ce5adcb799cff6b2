/*
 * Each time the panel is enabled, it checks Escape every frame and hides itself when the key is
 * pressed.
 */
using UnityEngine;
using System.Collections;

public class LoadingPanel : MonoBehaviour {
    void OnEnable()
    {
        // Deactivation stops the coroutine, so each enable starts a fresh one.
        StartCoroutine(CheckforActive());
    }

    IEnumerator CheckforActive()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.gameObject.SetActive(false);
            }
            yield return null;
        }
    }
}
