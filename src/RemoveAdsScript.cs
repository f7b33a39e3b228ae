/*
 * Hides the AdMob banner and turns ads off by storing "Ads" as 0.
 */
using UnityEngine;

public class RemoveAdsScript : MonoBehaviour
{
    public void RemoveAdsNow()
    {
        AdmobAdManager.Instance.HideBanner();

        PlayerPrefs.SetInt("Ads", 0);
        Debug.Log("Ads removed");
    }
}
