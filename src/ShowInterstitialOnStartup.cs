using UnityEngine;

/// <summary>
/// Class to show an Admob interstitial at game startup
/// </summary>
public class ShowInterstitialOnStartup : MonoBehaviour
{
    // just add the script to a scene to show an admob interstitial on app startup
    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 1 && AdmobAdManager.Instance)
        {
            // Fires once per launch where ads are enabled at startup, then clears the flag.
            if (PlayerPrefs.GetInt("AdStartup") == 1)
            {
                AdmobAdManager.Instance.ShowInterstitial(true);
                PlayerPrefs.SetInt("AdStartup", 0);
            }
            else
            {
                AdmobAdManager.Instance.LoadNewInterstitial();
            }
        }
    }
}
