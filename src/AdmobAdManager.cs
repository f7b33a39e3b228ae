/*
 * Keeps one AdMob ad controller alive across scenes: the first instance becomes Instance and
 * survives scene loads, and later copies destroy themselves. The PlayerPrefs key "Ads" switches
 * ads on (1) or off (0), and every banner, interstitial and load method reads it before acting.
 * "AdsCounter" counts plays between interstitials and is reset only when an AdMob interstitial is
 * shown with resetAdCounter set. ShowInterstitial falls back to Unity Ads when no AdMob ad is
 * loaded, then calls LoadNewInterstitial to prepare the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdmobAdManager : MonoBehaviour
{
    public static AdmobAdManager Instance { get; set; }

    // *** Just replace your ID and add ***
    public string bannerID;
    public string bannerID_IOS;
    public string interstitialID;
    public string interstitialID_IOS;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public bool canUseUnityInterstitials = true;
    public string unityAdsID = "video";

    void Start()
    {
        if (Instance == null)
        {
            // A missing "Ads" key means ads were never removed, so it defaults to on.
            if (!PlayerPrefs.HasKey("Ads"))
            {
                PlayerPrefs.SetInt("Ads", 1);
            }

            if (PlayerPrefs.GetInt("Ads") == 1)
            {
                // Marks a startup interstitial as due while ads are on.
                PlayerPrefs.SetInt("AdStartup", 1);
            }
            Instance = this;
            DontDestroyOnLoad(gameObject);

            interstitial = new InterstitialAd(interstitialID);
            bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);

        }
        else
        { Destroy(gameObject); return; }

        // Only the kept instance reaches this line, because duplicates return right after Destroy.
        LoadNewInterstitial();
    }

    public void ShowBanner(AdPosition bannerPosition)
    {
        Debug.Log("attempt to show Banner");

        if (PlayerPrefs.GetInt("Ads", 1) == 1)
        {
            Debug.Log("showBanner...");
            // A new banner is built on every call, so the requested position applies; the one
            // before it is destroyed first. HideBanner destroys it again.
            bannerView.Destroy();
            bannerView = new BannerView(bannerID, AdSize.Banner, bannerPosition);
            AdRequest request = new AdRequest.Builder()
            .TagForChildDirectedTreatment(true)
            .AddKeyword("Game")
            .AddKeyword("Games")
            .AddKeyword("Kids")
            .AddKeyword("Children")
            .AddKeyword("Platformer")
            .AddKeyword("Cute")
            .AddKeyword("Singleplayer")
            .AddKeyword("Apps")
            .AddKeyword("Arcade")
            .AddKeyword("Adventure")
            .AddKeyword("Mobile")
            .AddKeyword("Taxi").Build();

            bannerView.LoadAd(request);
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        Debug.Log("hide Banner");
        // The banner is hidden and then destroyed; ShowBanner builds a fresh banner on its next
        // call.
        bannerView.Hide();
        bannerView.Destroy();
    }

    public void ShowInterstitial(bool resetAdCounter)
    {
        Debug.Log("attempt to show Interstitial");
        if (PlayerPrefs.GetInt("Ads", 1) == 1)
        {
            // The Unity Ads fallback below never resets AdsCounter, even when resetAdCounter is
            // true.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                if (resetAdCounter)
                    PlayerPrefs.SetInt("AdsCounter", 0);
            }
            else if (canUseUnityInterstitials && Advertisement.IsReady(unityAdsID))
            {
                Advertisement.Show(unityAdsID);
            }
            // Runs after either branch, but it starts a new AdMob load only if none is loaded.
            LoadNewInterstitial();
        }
    }

    public void LoadNewInterstitial()
    {
        // A fresh ad object is made only when nothing is loaded, so a ready interstitial is kept.
        if (!interstitial.IsLoaded() && PlayerPrefs.GetInt("Ads", 1) == 1)
        {
            interstitial = new InterstitialAd(interstitialID);
            HashSet<string> keywords = new HashSet<string>();
            keywords.Add("game");
            keywords.Add("games");
            keywords.Add("male game");
            keywords.Add("female game");
            keywords.Add("child");
            // create a new request
            AdRequest request = new AdRequest.Builder()
                .TagForChildDirectedTreatment(true)
                .AddKeyword("Game")
                .AddKeyword("Games")
                .AddKeyword("Kids")
                .AddKeyword("Children")
                .AddKeyword("Platformer")
                .AddKeyword("Cute")
                .AddKeyword("Singleplayer")
                .AddKeyword("Apps")
                .AddKeyword("Arcade")
                .AddKeyword("Adventure")
                .AddKeyword("Mobile")
                .AddKeyword("Taxi")
                .Build();

            interstitial.LoadAd(request);
        }
    }

    public void IncreaseCounter(int value)
    {
        // Unlike the other "Ads" reads, this one has no default, so a missing key counts as off
        // and nothing is added. Example: counter 2 and value 1 give 3.
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            int level = PlayerPrefs.GetInt("AdsCounter");

            PlayerPrefs.SetInt("AdsCounter", level + value);

        }
    }

    public int GetAdsCounter()
    {
        // A counter that was never set reads as 0.
        int level = PlayerPrefs.GetInt("AdsCounter");

        return level;
    }

    public bool IsInterstitialReady()
    {
        return interstitial.IsLoaded();
    }
}
