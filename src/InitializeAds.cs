using UnityEngine;

/// <summary>
/// Class to initialize the ads and the ad scripts
/// </summary>
public class InitializeAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Repeats the first-run defaults from AdmobAdManager.Start, so the flags are set whichever
        // script runs first.
        if (!PlayerPrefs.HasKey("Ads"))
        {
            PlayerPrefs.SetInt("Ads", 1);
        }

        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            PlayerPrefs.SetInt("AdStartup", 1);
        }
    }
}
