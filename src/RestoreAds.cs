using UnityEngine;

public class RestoreAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void RestoreAdsNow()
    {
        // Does not show a banner again. Only later Start checks pick up the change.
        PlayerPrefs.SetInt("Ads", 1);
    }
}
