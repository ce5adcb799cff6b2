/*
 * Sets up the backyard track, then plays a camera intro as a chain of coroutines, each starting
 * the next before it ends: zoom out, then zoom back in. On a first run the "HowToPlay" PlayerPrefs
 * key is absent, so the chain ends by fading in the how-to-play panel, saving the key and showing
 * the start panel. On later runs Start hides the panel and shows the start panel at once, and the
 * zoom-in stops without the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIscene : MonoBehaviour
{
    public GameObject panel;

    void Start()
    {
        TrackController.instance.InitTrack("Themes/BackyardTrack/", 3);

        //Checking for Pop Up Showed Or Not
        if (PlayerPrefs.HasKey("HowToPlay"))
        {
            panel.SetActive(false);
            UIManager.instance.startPanel.SetActive(true);
        }
        StartCoroutine(CameraZoomOut());
    }

    IEnumerator CameraZoomOut()
    {
        yield return new WaitForSeconds(1);

        while (true)
        {
            // The size grows by 1.5 units per second, so from 5 it passes 7 after about 1.33 s.
            Camera.main.orthographicSize += 0.3f * Time.deltaTime * 5;

            if (Camera.main.orthographicSize >7)
            {
                StartCoroutine(CameraZoomIn());
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator CameraZoomIn()
    {
        yield return new WaitForSeconds(0.1f);

        while (true)
        {
            Camera.main.orthographicSize -= 0.3f * Time.deltaTime * 5;

            if (Camera.main.orthographicSize <= 5)
            {
                // Clamping removes the last frame's overshoot so the view settles at exactly 5.
                Camera.main.orthographicSize = 5;

                if (PlayerPrefs.HasKey("HowToPlay"))
                {
                    yield break;
                }
                else
                {
                    StartCoroutine(ChangeAlpha());
                    yield break;
                }
            }
            yield return null;
        }
    }

    IEnumerator ChangeAlpha()
    {
        Color alpha = panel.GetComponent<Image>().color;
        yield return null;

        while (true)
        {
            // Alpha rises by 1 per second, so from 0 the panel crosses 0.5 in about half a second,
            // and the steps after it run at that point.
            alpha.a += 1 * Time.deltaTime;
            panel.GetComponent<Image>().color = alpha;
            if (alpha.a > 0.5f)
            {
                PlayerPrefs.SetInt("HowToPlay", 1);
                panel.SetActive(false);
                UIManager.instance.startPanel.SetActive(true);
                yield break;
            }
            yield return null;
        }
    }
}
