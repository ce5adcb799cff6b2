/*
 * Plays one of three assigned clips as a one-shot on this object's AudioSource, reached through
 * the static Instance that Awake sets.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip buttonClick, ripple, popUp;

    void Awake()
    {
        Instance = this;
    }

    public void ButtonClick()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick);
    }

    public void Ripple()
    {
        GetComponent<AudioSource>().PlayOneShot(ripple);
    }

    public void PopUp()
    {
        GetComponent<AudioSource>().PlayOneShot(popUp);
    }
}
