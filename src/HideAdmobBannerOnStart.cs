using UnityEngine;

/// <summary>
/// Class to hide an admob banner at scene start
/// </summary>
public class HideAdmobBannerOnStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requires AdmobAdManager to exist already and to have created a banner.
        AdmobAdManager.Instance.HideBanner();
    }
}
