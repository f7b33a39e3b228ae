/*
 * Round-end tests play one-player rounds and check the end screen, saving and reporting of the
 * best score, the ball countdown, pausing, and the delays of the menu and exit buttons.
 * Time.timeScale is read directly to tell whether the game is paused.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RoundEndTests
{
    [Fact]
    public void EmptySupplyEndsTheRoundAndTheBestScoreIsSavedAndReported()
    {
        Game.Fresh();
        Game.Play(1);
        Game.Get<ScoreText>("ScoreText").IncreaseScore(7);
        // Forty seconds lets the round run to its end: time stops, the final score reads 7, the
        // end canvas opens and 7 goes to the one-player board, while the best shown is still the
        // old 0.
        Engine.Run(40f);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("SCORE: 7", Game.Text("FinalScoreText"));
        Assert.Equal("BEST SCORE: 0", Game.Text("HighscoreText"));
        Assert.True(Game.Open("EndScoreCanvas"));
        Assert.Equal(7, PlayGamesPlatform.Instance.scores[GPGSIds.leaderboard_1player_score]);

        Game.Get<LoadLevel>("MenuButton").LoadLevelNow("MainMenu");
        Engine.Run(0.1f);
        // Back in the menu the saved best shows as 7.
        Assert.Equal("BEST SCORE: 7", Game.Text("BestScoreText"));
        Game.Get<PlayerCountManager>("PlayerCount").WaitAndLoadCurrentSelectedLevel();
        Engine.Run(3f);
        Assert.Equal("OnePlayer", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScoreBelowTheBestIsNotSaved()
    {
        Game.Fresh();
        GameModeManager.instance.highscoreInCurrentMode = 10;
        GameModeManager.instance.SaveScore();
        Game.Play(1);
        Game.Get<ScoreText>("ScoreText").IncreaseScore(4);
        // Ending a round at 4 under a saved best of 10 keeps 10, both on screen and in storage.
        BallCountManager.instance.EndGame();
        Engine.Run(1f);

        Assert.Equal("BEST SCORE: 10", Game.Text("HighscoreText"));
        Assert.Equal(10, GameModeManager.instance.LoadHighscore());
    }

    [Fact]
    public void CountdownClearsWhenBallsComeBackAndStartsAgainFromTen()
    {
        Game.Fresh();
        Game.Play(1);
        var manager = BallCountManager.instance;
        // With no balls left, the countdown shows 8 two seconds in; getting balls back clears it
        // within a frame, and a new countdown starts again at 10.
        manager.ballsLeft = 0;
        manager.StartCountdown();
        Engine.Run(2f);
        Assert.Equal("8", Game.Text("GameEndCountdown"));

        manager.IncreaseBallCount(2);
        Engine.Step(1f / 60f);
        Assert.Equal("", Game.Text("GameEndCountdown"));
        manager.ballsLeft = 0;
        manager.StartCountdown();
        Engine.Step(1f / 60f);
        Assert.Equal("10", Game.Text("GameEndCountdown"));
    }

    [Fact]
    public void PauseStopsTimeAndARealTimeWaitUnpauses()
    {
        Game.Fresh();
        Game.Play(1);
        var pause = Game.Get<PauseButton>("PauseButton");
        pause.PauseOrUnpause();
        Assert.Equal(0f, Time.timeScale);
        pause.PauseOrUnpause();
        Assert.Equal(1f, Time.timeScale);

        pause.PauseGame();
        // The unpause wait is counted in real time, so it ends between 0.9 and 1.1 s even while
        // timeScale is 0.
        pause.WaitAndUnpauseGame(1f);
        Engine.Run(0.9f);
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0f;
        BallCountManager.instance.ballsLeft = 1;
        // Restarting from a paused state with one ball left brings timeScale back to 1 and the
        // supply back to 6.
        Game.Get<RestartLevel>("RestartButton").RestartNow();
        Engine.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("OnePlayer", Engine.activeScene);
        Assert.Equal(6, BallCountManager.instance.ballsLeft);
    }

    [Fact]
    public void MenuAndExitButtonsWaitTheirTime()
    {
        Game.Fresh();
        Game.Play(1);
        var buttons = Game.Get<LoadLevel>("MenuButton");
        // Both waits start together: the quit request comes between 0.45 and 0.55 s, and the menu
        // loads between 0.95 and 1.05 s.
        buttons.WaitAndLoadLevel("MainMenu");
        buttons.WaitAndExitApp();
        Engine.Run(0.45f);
        Assert.False(Application.quitRequested);
        Engine.Run(0.1f);
        Assert.True(Application.quitRequested);
        Engine.Run(0.4f);
        Assert.Equal("OnePlayer", Engine.activeScene);
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.activeScene);
    }
}
