/*
 * Menu feature tests check the sound switches, outside links and exit, the loading scene, timed
 * panels and the platform and weekday switches on a freshly started game. Settings are checked
 * again after Game.Start to show they survive a restart, and timings are bracketed by two
 * Engine.Run calls that land just before and just after the expected moment.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuFeatureTests
{
    [Fact]
    public void SoundSwitchesFlipTheSettingAndComeBack()
    {
        Game.Fresh();
        // Sound starts on; switching it sets the listener volume to 0 and swaps the button sprite,
        // and the effects switch logs an analytics event.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Game.Get<SoundOnOff>("SoundButton").SwitchSound();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound_off", Game.Get<Button>("SoundButton").image.sprite.name);
        Game.Get<SoundOnOffMixer>("EffectsButton").SwitchSound();
        Assert.Contains("analytics event soundOnOff: EffectsVolume=Off", Game.Output);

        // After a new start the saved choices come back: volume 0, both sprites off and the
        // effects mixer at -90.
        Game.Start();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound_off", Game.Get<Button>("SoundButton").image.sprite.name);
        Assert.Equal("sound_off", Game.Get<Button>("EffectsButton").image.sprite.name);
        Assert.True(Game.Get<SoundOnOffMixer>("EffectsButton").myMixer.GetFloat("EffectsVolume", out float level));
        Assert.Equal(-90f, level);
        Game.Get<SoundOnOff>("SoundButton").SwitchSound();
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("sound_on", Game.Get<Button>("SoundButton").image.sprite.name);
        // Going into a level and back to the menu leaves a single music player.
        Game.Play(1);
        SceneManager.LoadScene("MainMenu");
        Engine.Run(0.1f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicPlayer>());

        var pitch = new GameObject("Voice");
        pitch.AddComponent<AudioSource>();
        // With keepSwitching on, the pitch lies within 0.95 to 1.05 after one frame and has
        // changed 0.6 s later.
        pitch.AddComponent<PitchVariation>().keepSwitching = true;
        Engine.Step(1f / 60f);
        float first = pitch.GetComponent<AudioSource>().pitch;
        Assert.InRange(first, 0.95f, 1.05f);
        Engine.Run(0.6f);
        Assert.NotEqual(first, pitch.GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void LinksExitAndTheLoadingScene()
    {
        Game.Fresh();
        Game.Get<OpenInternetURL>("WebsiteButton").ShowWebsite("https://example.com/more");
        Assert.Contains("Application.OpenURL: https://example.com/more", Game.Output);
        // The rate button opens the store page for this app's identifier and saves that the app
        // was rated.
        Game.Get<ShowStoreWebsite>("RateButton").ShowWebsite();
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=" + Application.identifier, Game.Output);
        Assert.Equal(1, PlayerPrefs.GetInt("AppAlreadyRated"));
        Game.Get<ExitButton>("ExitButton").ExitNow();
        Assert.True(Application.quitRequested);

        // The loading scene hands over to the menu between 0.45 and 0.55 s.
        Engine.LoadScene("Loading");
        Engine.Run(0.45f);
        Assert.Equal("Loading", Engine.activeScene);
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.activeScene);
    }

    [Fact]
    public void PanelsOpenAndCloseAsTheirScriptsSay()
    {
        Game.Fresh();
        // The update info panel opens between 4.4 and 4.6 s after the first start and stays shut
        // through 5 s of a later start.
        Assert.False(Game.Open("UpdateInfoPanel"));
        Engine.Run(4.4f);
        Assert.False(Game.Open("UpdateInfoPanel"));
        Engine.Run(0.2f);
        Assert.True(Game.Open("UpdateInfoPanel"));
        Game.Start();
        Engine.Run(5f);
        Assert.False(Game.Open("UpdateInfoPanel"));

        var timed = new GameObject("Timed");
        timed.SetActive(false);
        timed.AddComponent<Animator>();
        var manager = timed.AddComponent<AnimationManager>();
        manager.isOpenOnStart = manager.closeAfterStart = true;
        manager.waitingTimeOnStart = 1f;
        manager.waitingTimeToClose = 2f;
        timed.SetActive(true);
        // The panel is open 1.1 s after activation and shut by 2.1 s, so the 2 s close wait is not
        // added after the 1 s open wait.
        Engine.Run(1.1f);
        Assert.True(timed.GetComponent<Animator>().GetBool("isOpen"));
        Engine.Run(1f);
        Assert.False(timed.GetComponent<Animator>().GetBool("isOpen"));
        // Calls the state behaviour directly with a default state info and layer 0; it is expected
        // to clear the named bool.
        new SetValueFalse { valueToSetFalse = "isOpen" }.OnStateEnter(Game.Get<Animator>("UpdateInfoPanel"), default, 0);
        Assert.False(Game.Open("UpdateInfoPanel"));

        Game.Play(3);
        var canvas = Game.Get<CanvasManager>("CanvasManager");
        Assert.True(Game.Open("ScorePanel"));
        canvas.HideScorePanel();
        canvas.ShowEndPanel();
        Assert.False(Game.Open("ScorePanel"));
        Assert.True(Game.Open("EndScoreCanvas"));
        // With three players the finger hint plays its 180Degree variant, and its animator is
        // switched off within 5 s.
        Assert.True(Game.Get<Animator>("FingerHint").GetBool("180Degree"));
        Assert.True(Game.Get<Animator>("FingerHint").enabled);
        Engine.Run(5f);
        Assert.False(Game.Get<Animator>("FingerHint").enabled);
    }

    [Fact]
    public void PlatformAndWeekdaySwitches()
    {
        Game.Fresh();
        Assert.Null(GameObject.Find("RestoreAdsButton"));
        Assert.Equal("GOOGLE PLAY LEADERBOARDS", Game.Text("LeaderboardsText"));
        DateTime now = DateTime.Now;
        // && binds tighter than ||, so this means Saturday, Sunday, or Friday from 13:00 on.
        bool weekend = now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday
            || now.DayOfWeek == DayOfWeek.Friday && now.Hour >= 13;
        Assert.Equal(weekend, GameObject.Find("WeekendBadge") != null);

        // Switching the platform to iPhone and reloading the menu shows the restore ads button and
        // the Game Center wording.
        Application.platform = RuntimePlatform.IPhonePlayer;
        SceneManager.LoadScene("MainMenu");
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("RestoreAdsButton"));
        Assert.Equal("GAME CENTER LEADERBOARDS", Game.Text("LeaderboardsText"));
    }
}
