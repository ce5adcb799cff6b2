/*
 * Keeps one interstitial ad loaded. Awake requests the first, and OnGameOver shows it if loaded,
 * then requests a new one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobController : MonoBehaviour
{
    public static AdmobController Instance;
    public string interstitialId = "YOUR_INTERSTITIAL_ID";
    InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void OnGameOver()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
        // Requested even when nothing was shown, replacing the previous ad object.
        RequestInterstitial();
    }
}
