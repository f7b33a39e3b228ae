using UnityEngine;

/// <summary>
/// Script that is used for the Cancel button after the score screen
/// </summary>
public class CancelAdsRewardButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Has no body, so wiring a button to it does nothing.
    /// </summary>
    public void ContinueToScoreScreen()
    {

    }
}
