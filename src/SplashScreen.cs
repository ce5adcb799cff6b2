/*
 * Shows a splash whose slider fills over time, and hides it for good once the slider has filled.
 * ShowSplash set to 0 makes later enables hide it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {
	public Slider myslider;
	void OnEnable()
	{
		if (PlayerPrefs.HasKey ("ShowSplash")) {
			int val = PlayerPrefs.GetInt ("ShowSplash");
			if (val == 0) {
				this.gameObject.SetActive (false);
			} else {
				StartCoroutine(Timer ());
			}
		} else {
			StartCoroutine(Timer ());
		}
	}

	IEnumerator Timer()
	{
		while (true) {
			// At 0.05 per second, a slider from 0 to 1 takes 20 seconds. The exact equality test
			// works because a Slider clamps its value to its maximum, which is 1 by default.
			myslider.value += 0.05f * Time.deltaTime;
			if (myslider.value == 1f) {
				PlayerPrefs.SetInt ("ShowSplash", 0);
				this.gameObject.SetActive (false);
			}
			yield return null;
		}
	}
}
