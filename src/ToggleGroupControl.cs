/*
 * Listens to every child Toggle, and when one turns on, copies its ToggleValue into
 * GameController's play variation; turning a toggle off is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleGroupControl : MonoBehaviour {

    Toggle[] toggles;

    void Start () {
        toggles = GetComponentsInChildren<Toggle>();
        foreach (Toggle t in toggles)
        {
            // Per-iteration copy so that each listener holds its own toggle.
            var capture = t;
            t.onValueChanged.AddListener((value) => ToggleStateChanged(capture, value));
        }
    }
	
	void ToggleStateChanged (Toggle toggle,bool state) {
        if (state)
        {
            GameController.instance.playGameVariation = toggle.GetComponent<ToggleValue>().toggleValue;
        }
	}
}
