/*
 * Drives the menu into a level: a fresh game shows MainMenu with best score 0, and one player
 * increase plus a load reaches TwoPlayer, whose two ShootingScripts fire.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuStartsATwoPlayerLevelWhoseCannonsFire()
    {
        Game.Fresh();
        Assert.Equal("MainMenu", Engine.activeScene);
        Assert.Equal("BEST SCORE: 0", Game.Text("BestScoreText"));

        var menu = Game.Get<PlayerCountManager>("PlayerCount");
        menu.IncreasePlayers();
        menu.WaitAndLoadCurrentSelectedLevel();
        // Five simulated seconds cover the delayed load and the first shots.
        Engine.Run(5f);

        Assert.Equal("TwoPlayer", Engine.activeScene);
        Assert.Equal(2, Object.FindObjectsOfType<ShootingScript>().Length);
        Assert.Contains(Object.FindObjectsOfType<Rigidbody>(), b => b.velocity.magnitude > 0);
        Assert.True(BallCountManager.instance.ballsLeft < 6);
    }
}
