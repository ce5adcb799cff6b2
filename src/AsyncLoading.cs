/*
 * Exposes a static instance that starts a scene load by name in the background, without tracking
 * its progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncLoading : MonoBehaviour
{
    public static AsyncLoading Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LoadAyncScene(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
