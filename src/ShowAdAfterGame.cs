using System;
using UnityEngine;

/// <summary>
/// Class to show an Ad after the game if the score is high enough
/// </summary>
public class ShowAdAfterGame : MonoBehaviour
{
    public static ShowAdAfterGame Instance { get; set; }

    /// <summary>
    /// Filled from the AdsCounter play count at check time, not from a game score.
    /// </summary>
    public int currentScore; // our current score taken from the AdmobAdManger
    public int requiredScoreFirst3Days = 20; // the score we need to reach for the first 3 days
    public int requiredScore = 14; // the score we need to reach to see the advertisment after the game

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;

            if (AdmobAdManager.Instance)
            {
                // Only the surviving first instance triggers a preload.
                AdmobAdManager.Instance.LoadNewInterstitial();
            }

            DontDestroyOnLoad(gameObject);

            DateTime date = DateTime.Now;
            // Stores only the day of the month, not the full date.
            int newDateValue = date.Day;
            if (PlayerPrefs.HasKey("AdStartingDay"))
            {
                int dateValue = PlayerPrefs.GetInt("AdStartingDay");
                // Ends the grace period when the day differs by more than 3. It also ends across a
                // month boundary when the start day was 28 or later and today is past the 2nd.
                // Example: start day 30 and today 3 ends it.
                if ((Math.Abs(dateValue - newDateValue) > 3) || (dateValue >= 28 && newDateValue > 2 && newDateValue < dateValue))
                {
                    // Keeps the normal requiredScore of 14.
                    return;
                }
                else
                {
                    // still within the first 3 days, so we need the higher score to get an ad
                    requiredScore = requiredScoreFirst3Days;
                }
            }
            else
            {
                // The first run starts the grace period with the higher threshold of 20.
                PlayerPrefs.SetInt("AdStartingDay", newDateValue);
                requiredScore = requiredScoreFirst3Days;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// check if we can see an Ad
    /// </summary>
    public void TryToShowAdd()
    {
        // Assumes AdmobAdManager.Instance exists.
        currentScore = AdmobAdManager.Instance.GetAdsCounter();

        if (currentScore >= requiredScore)
        {
            Debug.Log("Show Ad");
            AdmobAdManager.Instance.ShowInterstitial(true);
        }
    }

    /// <summary>
    /// Method to increase the score
    /// </summary>
    public void IncreaseScore(int value)
    {
        AdmobAdManager.Instance.IncreaseCounter(value);
    }
}
