using UnityEngine;

/// <summary>
/// Class to show an Ad at the scene start.
/// </summary>
public class ShowAdOnStart : MonoBehaviour
{
    public int requiredAdCounter = 3; // the counter how often we need to play to trigger the next ad

    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 1 && AdmobAdManager.Instance)
        {
            // Shows the ad on the play after the counter reaches the limit. With 3, plays 1 to 3
            // count up and play 4 shows the ad.
            if (PlayerPrefs.GetInt("AdsCounter") >= requiredAdCounter)
            {
                // ShowInterstitial(true) resets the counter only if AdMob served the ad.
                AdmobAdManager.Instance.ShowInterstitial(true);  // do NOT add +1 here !!!
            }
            else
            {
                AdmobAdManager.Instance.IncreaseCounter(1);
                // Preloads during counted plays so an ad is ready when the limit is hit.
                AdmobAdManager.Instance.LoadNewInterstitial();
            }
        }
    }
}
