/*
 * Pressing Escape hides this panel and shows UIManager's play panel again.
 */
using UnityEngine;

public class LevelSelectionPanel : MonoBehaviour {

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.gameObject.SetActive(false);
            UIManager.instance.PlayPanel.SetActive(true);
        }
    }
}
