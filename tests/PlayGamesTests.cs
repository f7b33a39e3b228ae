/*
 * Checks sign-in on launch, the one-time report of saved bests, the leaderboards button and
 * sign-out, by reading the sign-in text, the button state and the scores held by
 * PlayGamesPlatform.Instance.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayGamesTests
{
    [Fact]
    public void FirstLaunchSignsInAndReportsSavedBestsOnce()
    {
        Game.Fresh();
        Assert.Equal("Connected", Game.Text("SignInInfoText"));
        // A first launch marks the report as done with nothing to send, and later starts send
        // nothing either, until the flag is cleared and the saved 12 goes to the two-player board
        // alone.
        Assert.Equal(1, PlayerPrefs.GetInt("HighscoreReportedAfterUpdate"));
        Assert.False(Game.Get<Button>("SignInButton").interactable);
        Assert.Empty(PlayGamesPlatform.Instance.scores);

        GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.TwoPlayer;
        GameModeManager.instance.highscoreInCurrentMode = 12;
        GameModeManager.instance.SaveScore();
        Game.Start();
        Assert.Equal("Connected", Game.Text("SignInInfoText"));
        Assert.Empty(PlayGamesPlatform.Instance.scores);

        PlayerPrefs.SetInt("HighscoreReportedAfterUpdate", 0);
        // PlayerCount 1 selects two players, so the current mode's best reads 12.
        PlayerPrefs.SetInt("PlayerCount", 1);
        Game.Start();
        Assert.Equal(12, PlayGamesPlatform.Instance.scores[GPGSIds.leaderboard_2player_score]);
        Assert.Equal(12, GameModeManager.instance.highscoreInCurrentMode);
        Assert.Single(PlayGamesPlatform.Instance.scores);

        // Without a board ID the button logs all leaderboards; with one it logs just that board.
        Game.Get<LeaderboardsGeneralButton>("LeaderboardsButton").ShowAllLeaderboards();
        Assert.Contains("Play Games leaderboards: leaderboard_2player_score 12", Game.Output);
        Game.Get<LeaderboardsGeneralButton>("LeaderboardsButton").leaderboardID = GPGSIds.leaderboard_2player_score;
        Game.Get<LeaderboardsGeneralButton>("LeaderboardsButton").ShowAllLeaderboards();
        Assert.Contains("Play Games leaderboard leaderboard_2player_score: 12", Game.Output);

        Game.Play(2);
        Assert.NotNull(GameObject.Find("SignInButton"));
    }

    [Fact]
    public void FailedSignInSaysSoAndShowsItsCanvas()
    {
        Game.Fresh();
        Game.Get<GooglePlaySignInButton>("SignInButton").SignOutNow();
        // Signing out first makes the next click a sign-in, and when that sign-in fails it must
        // show its message and canvas.
        PlayGamesPlatform.authenticateSucceeds = false;
        Game.Get<GooglePlaySignInButton>("SignInButton").SignInOrOutNow();
        Assert.Equal("Connecting failed", Game.Text("SignInInfoText"));
        Assert.NotNull(GameObject.Find("FailedLoginCanvas"));
    }

    [Fact]
    public void AfterSignOutTheNextLaunchStaysSignedOutUntilAsked()
    {
        Game.Fresh();
        var button = Game.Get<GooglePlaySignInButton>("SignInButton");
        // For a signed-in user the click signs out and saves AuthenticateUser as 0, so the next
        // start stays signed out with an empty text and a red button.
        button.SignInOrOutNow();
        Assert.Equal("Disconnected", Game.Text("SignInInfoText"));
        Assert.Equal(0, PlayerPrefs.GetInt("AuthenticateUser"));

        Game.Start();
        Assert.False(Social.localUser.authenticated);
        Assert.Equal("", Game.Text("SignInInfoText"));
        Assert.Equal(Color.red, Game.Get<Button>("SignInButton").image.color);
        // The leaderboards button signs in but does not show the boards in the same call, and the
        // text reads Connected one frame later.
        Game.Get<LeaderboardsGeneralButton>("LeaderboardsButton").ShowAllLeaderboards();
        Assert.True(Social.localUser.authenticated);
        Assert.DoesNotContain("Play Games leaderboards", Game.Output);
        Engine.Step(1f / 60f);
        Assert.Equal("Connected", Game.Text("SignInInfoText"));
    }
}
