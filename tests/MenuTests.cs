/*
 * Menu tests drive the player-count selector, whose saved PlayerCount is zero-based (one player is
 * 0, as Game.Play writes players - 1). They check its bounds, its best-score text, that the choice
 * is kept across starts, and how long level loading takes.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChosenModeShowsItsBestScoreAndIsKeptAcrossStarts()
    {
        Game.Fresh();
        // Saving a best of 9 under three players and then stepping the selector from one player up
        // to three shows that best; the previews reach index 2 and go no further.
        GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.ThreePlayer;
        GameModeManager.instance.highscoreInCurrentMode = 9;
        GameModeManager.instance.SaveScore();

        var menu = Game.Get<PlayerCountManager>("PlayerCount");
        menu.IncreasePlayers();
        menu.IncreasePlayers();
        Assert.Equal("3 PLAYERS", Game.Text("ModeText"));
        Assert.Equal("BEST SCORE: 9", Game.Text("BestScoreText"));
        Assert.NotNull(GameObject.Find("PreviewCannon2"));
        Assert.NotNull(GameObject.Find("PreviewControl2"));
        Assert.Null(GameObject.Find("PreviewCannon3"));
        Assert.Null(GameObject.Find("PreviewControl3"));

        Game.Start();
        Assert.Equal("3 PLAYERS", Game.Text("ModeText"));
        Assert.Equal("BEST SCORE: 9", Game.Text("BestScoreText"));
    }

    [Fact]
    public void ChoiceStaysBetweenOneAndFourPlayers()
    {
        Game.Fresh();
        var menu = Game.Get<PlayerCountManager>("PlayerCount");
        // At one player the lower button is disabled and pressing it changes nothing; five presses
        // up stop at four players, saved as 3.
        Assert.False(menu.lowerButton.interactable);
        menu.LowerPlayers();
        Assert.Equal("1 PLAYER", Game.Text("ModeText"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCount"));
        Assert.False(menu.lowerButton.interactable);

        for (int i = 0; i < 5; i++) menu.IncreasePlayers();
        Assert.Equal("4 PLAYERS", Game.Text("ModeText"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerCount"));
        Assert.False(menu.increaseButton.interactable);
        Assert.True(menu.lowerButton.interactable);
        Assert.Equal(GameModeManager.PlayerCountEnum.FourPlayer, GameModeManager.instance.playerCountEnum);
    }

    [Fact]
    public void LevelLoadsAfterHalfASecondAndOneModeManagerRemains()
    {
        Game.Fresh();
        var manager = GameModeManager.instance;
        // The delayed load happens between 0.4 and 0.6 s; coming back to the menu keeps the same
        // single mode manager, and the direct load takes one frame.
        Game.Get<PlayerCountManager>("PlayerCount").WaitAndLoadCurrentSelectedLevel();
        Engine.Run(0.4f);
        Assert.Equal("MainMenu", Engine.activeScene);
        Engine.Run(0.2f);
        Assert.Equal("OnePlayer", Engine.activeScene);

        Game.Get<LoadLevel>("MenuButton").LoadLevelNow("MainMenu");
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.activeScene);
        Assert.Same(manager, Assert.Single(Object.FindObjectsOfType<GameModeManager>()));

        Game.Get<PlayerCountManager>("PlayerCount").LoadCurrentSelectedLevel();
        Engine.Step(1f / 60f);
        Assert.Equal("OnePlayer", Engine.activeScene);
    }
}
