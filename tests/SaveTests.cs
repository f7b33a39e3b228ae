/*
 * Checks that high scores persist per mode: a three-player score saved before Game.Start is read
 * back by mode, and a score file holding the wrong type is refused.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void HighScoreOfAModeIsKeptAcrossStarts()
    {
        Game.Fresh();
        GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.ThreePlayer;
        GameModeManager.instance.highscoreInCurrentMode = 42;
        GameModeManager.instance.SaveScore();

        // Loading only after Game.Start checks what survives a start; the parameterless load gives
        // 0 here.
        Game.Start();
        Assert.Equal(0, GameModeManager.instance.LoadHighscore());
        Assert.Equal(42, GameModeManager.instance.LoadHighscoreEnum(GameModeManager.PlayerCountEnum.ThreePlayer));
    }

    [Fact]
    public void ScoreFileHoldingAnotherTypeIsRefused()
    {
        Game.Fresh();
        // The file deserializes fine as a List<int>, so the expected failure must come from its
        // type.
        using (var stream = File.Create(Application.persistentDataPath + "/OnePlayerScore.dat"))
            new BinaryFormatter().Serialize(stream, new System.Collections.Generic.List<int> { 7 });

        Assert.Throws<SerializationException>(() => GameModeManager.instance.LoadHighscore());
    }
}
