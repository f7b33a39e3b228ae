using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class to disable buttons that play Ad's if the ads are disabled
/// </summary>
public class DisableButtonIfAdsDisabled : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(KeepChecking());
    }

    /// <summary>
    /// Check every half second if the ads are enabled ... if they are not disable the button
    /// </summary>
    IEnumerator KeepChecking()
    {
        bool adsEnabled = true;
        // Polls every half second and stops for good after disabling, so restoring ads later does
        // not bring the button back.
        while (adsEnabled)
        {
            if (PlayerPrefs.GetInt("Ads") == 0)
            {
                adsEnabled = false;
                gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(.5f);
        }
    }
}
