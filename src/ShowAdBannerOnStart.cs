using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Class to show a banner at the scene start
/// </summary>
public class ShowAdBannerOnStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shows nothing when the manager is absent, for example when the scene was started without
        // the manager scene.
        if (PlayerPrefs.GetInt("Ads") == 1 && AdmobAdManager.Instance)
        {
            AdmobAdManager.Instance.ShowBanner(AdPosition.Top);
        }
    }
}
