/*
 * Close button handler that only hides the how-to-play panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class HowToPlay : MonoBehaviour
{
    public void OnCloseButtonClicked()
    {
        this.gameObject.SetActive(false);
    }
}
