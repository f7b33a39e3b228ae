/*
 * Ad tests drive the game through the Game helper and judge ad behaviour by counting pieces of
 * text in the captured console output and by reading PlayerPrefs. Each test begins with
 * Game.Fresh, which uses a new data folder, so saved prefs start empty. Game.Start swaps in a new
 * output writer, so Shown counts only what was written since the last start, while Game.Play and
 * level restarts keep adding to the same output.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Splitting on the text gives one more piece than there are matches, so "x a x a" split on "a"
    /// yields three pieces and a count of 2.
    /// </summary>
    static int Shown(string what) => Game.Output.Split(what).Length - 1;

    [Fact]
    public void StartupInterstitialShowsOnceAndTheBannerShowsUntilALevelHidesIt()
    {
        Game.Fresh();
        // A fresh start shows one interstitial and a top banner and leaves AdStartup at 0;
        // entering the first level hides the banner.
        Assert.Equal(1, Shown("interstitial shown: interstitial-ad-unit"));
        Assert.Equal(1, Shown("banner shown: banner-ad-unit at Top"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdStartup"));
        var manager = AdmobAdManager.Instance;
        Assert.True(manager.IsInterstitialReady());

        Game.Play(1);
        Assert.Equal(1, Shown("banner hidden"));
        Game.Get<LoadLevel>("MenuButton").LoadLevelNow("MainMenu");
        Engine.Run(0.1f);
        // Returning to the menu must leave exactly one manager, the same instance as before, and
        // must not show the startup interstitial again.
        Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<AdmobAdManager>()));
        Assert.Equal(1, Shown("interstitial shown"));
    }

    [Fact]
    public void EveryFewPlaysAnInterstitialShowsAndUnityAdsFillsIn()
    {
        Game.Fresh();
        Game.Play(1);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsCounter"));

        // noFill is set before the first restart, yet that restart still shows an interstitial and
        // resets AdsCounter; only the next restart falls back to the Unity Ads video, and the
        // counter then stays at 3.
        InterstitialAd.noFill = true;
        PlayerPrefs.SetInt("AdsCounter", 3);
        Game.Get<RestartLevel>("RestartButton").RestartNow();
        Engine.Run(0.1f);
        Assert.Equal(2, Shown("interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));

        PlayerPrefs.SetInt("AdsCounter", 3);
        Game.Get<RestartLevel>("RestartButton").RestartNow();
        Engine.Run(0.1f);
        Assert.Equal(2, Shown("interstitial shown"));
        Assert.Equal(1, Shown("Unity Ads shown: video"));
        Assert.Equal(3, PlayerPrefs.GetInt("AdsCounter"));
    }

    [Fact]
    public void AfterGameAdAsksMoreInTheFirstDaysThenTheNormalCount()
    {
        Game.Fresh();
        Game.Play(1);
        var afterGame = ShowAdAfterGame.Instance;
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("AdStartingDay"));
        Assert.Equal(afterGame.requiredScoreFirst3Days, afterGame.requiredScore);

        // With the counter one below requiredScore and a score of 0 nothing shows; one scored
        // point is enough to show the ad and reset the counter to 0.
        PlayerPrefs.SetInt("AdsCounter", afterGame.requiredScore - 1);
        afterGame.TryToShowAdd();
        Assert.Equal(1, Shown("interstitial shown"));
        Game.Get<ScoreText>("ScoreText").IncreaseScore(1);
        afterGame.TryToShowAdd();
        Assert.Equal(2, Shown("interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));

        // Moves the stored start day five days away from today, back when today is after the 15th
        // and forward otherwise, so it stays a valid day of the month: on the 20th it stores 15,
        // on the 3rd it stores 8. The next start then asks for the normal count of 14.
        PlayerPrefs.SetInt("AdStartingDay", DateTime.Now.Day > 15 ? DateTime.Now.Day - 5 : DateTime.Now.Day + 5);
        Game.Start();
        Game.Play(1);
        Assert.Equal(14, ShowAdAfterGame.Instance.requiredScore);
    }

    [Fact]
    public void RemovedAdsStayOffUntilRestored()
    {
        Game.Fresh();
        Game.Get<RemoveAdsScript>("RemoveAdsButton").RemoveAdsNow();
        Assert.Equal(1, Shown("banner hidden"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("RemoveAdsButton"));

        // The startup interstitial stays the only one counted after this forced call and the
        // after-game attempt, and AdsCounter stays at 0; after the next start the new output holds
        // no ad at all.
        AdmobAdManager.Instance.ShowInterstitial(true);
        Game.Play(1);
        Game.Get<ScoreText>("ScoreText").IncreaseScore(30);
        ShowAdAfterGame.Instance.TryToShowAdd();
        Assert.Equal(1, Shown("interstitial shown"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));
        Game.Start();
        Assert.Equal(0, Shown("interstitial shown"));
        Assert.Equal(0, Shown("banner shown"));

        // Restoring brings back both the startup interstitial and the banner on the next start.
        new GameObject("RestoreAds").AddComponent<RestoreAds>().RestoreAdsNow();
        Game.Start();
        Assert.Equal(1, Shown("interstitial shown"));
        Assert.Equal(1, Shown("banner shown"));
    }

    [Fact]
    public void ExtraLifeTimerEndsInTheNextSceneOrTheReplayPanel()
    {
        Game.Fresh();
        Game.Play(1);
        var timer = Game.Get<ExtraLifeForVideoButton>("ExtraLifeButton");
        Game.Get<PanelManager>("ExtraLifePanel").OpenPanel();
        timer.StartCounting();
        Engine.Run(0.5f);
        // Half a second into the count the text reads 6 and the fill is 0.5 to one decimal place;
        // about 6 s in, the panel closes and the black panel opens, and the menu loads between 0.8
        // and 1.1 s after that.
        Assert.Equal("6", timer.timerTextMesh.text);
        Assert.Equal(0.5f, timer.timerIndicatorImage.fillAmount, 1);
        Engine.Run(5.55f);
        Assert.False(Game.Open("ExtraLifePanel"));
        Assert.True(Game.Open("BlackPanel"));
        Engine.Run(0.8f);
        Assert.Equal("OnePlayer", Engine.activeScene);
        Engine.Run(0.3f);
        Assert.Equal("MainMenu", Engine.activeScene);

        Game.Play(1);
        timer = Game.Get<ExtraLifeForVideoButton>("ExtraLifeButton");
        // An empty level name makes the timer's end open the replay panel and keep the current
        // scene; a stopped timer does not end, even 5 s later.
        timer.levelToLoadOnTimerEnd = "";
        timer.StartCounting();
        Engine.Run(3f);
        timer.StopCounting();
        Engine.Run(5f);
        Assert.False(Game.Open("ReplayPanel"));
        timer.StartCounting();
        Engine.Run(3.1f);
        Assert.True(Game.Open("ReplayPanel"));
        Assert.Equal("OnePlayer", Engine.activeScene);
    }
}
