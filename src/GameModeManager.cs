/*
 * Keeps one persistent manager across scene loads that holds the chosen player-count mode and that
 * mode's best score. Scores are stored with BinaryFormatter in one file per mode under
 * persistentDataPath, named from the enum value plus "Score.dat". LoadHighscore reads the current
 * mode's file into highscoreInCurrentMode, and SaveScore writes that field back, so callers set
 * the field before saving. LoadHighscoreEnum reads any mode's file without touching the field, and
 * all reads go through ScoreDataBinder.
 */
using System;
using UnityEngine;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

//The game mode manager exists so that the game remembers what game mode you played before
public class GameModeManager : MonoBehaviour
{
    public static GameModeManager instance;

    public PlayerCountEnum playerCountEnum;

    //highscore for current game mode
    public int highscoreInCurrentMode;

    /// <summary>
    /// The first instance becomes the singleton and survives scene changes. Any later copy destroys
    /// itself and returns before loading, so the mode and score kept are the first instance's.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        LoadHighscore();
    }

    public void SaveScore()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create replaces any existing file for this mode, for example TwoPlayerScore.dat,
        // with only the current field value.
        FileStream stream = File.Create(Application.persistentDataPath + "/" + playerCountEnum.ToString() + "Score.dat");

        ScoreData data = new ScoreData();
        data.score = highscoreInCurrentMode;

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public int LoadHighscore()
    {
        // The file name follows playerCountEnum, so changing the mode before this call loads
        // another mode's score. A missing file counts as zero.
        if (File.Exists(Application.persistentDataPath + "/" + playerCountEnum.ToString() + "Score.dat"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ScoreDataBinder();
            FileStream stream = File.Open(Application.persistentDataPath + "/" + playerCountEnum.ToString() + "Score.dat", FileMode.Open);
            ScoreData data = (ScoreData)formatter.Deserialize(stream);
            stream.Close();

            highscoreInCurrentMode = data.score;
        }
        else
        {
            highscoreInCurrentMode = 0;
        }

        return highscoreInCurrentMode;
    }

    /// <summary>
    /// Reads the requested mode's score and leaves highscoreInCurrentMode as it is.
    /// </summary>
    public int LoadHighscoreEnum(PlayerCountEnum playerNum)
    {
        int score;
        if (File.Exists(Application.persistentDataPath + "/" + playerNum.ToString() + "Score.dat"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ScoreDataBinder();
            FileStream stream = File.Open(Application.persistentDataPath + "/" + playerNum.ToString() + "Score.dat", FileMode.Open);
            ScoreData data = (ScoreData)formatter.Deserialize(stream);
            stream.Close();

            score = data.score;
        }
        else
        {
            score = 0;
        }

        return score;
    }

    public enum PlayerCountEnum
    {
        OnePlayer,
        TwoPlayer,
        ThreePlayer,
        FourPlayer
    }
}

[System.Serializable]
class ScoreData
{
    public int score;
}

//only allows the score data type to be read from score files
sealed class ScoreDataBinder : SerializationBinder
{
    /// <summary>
    /// The formatter calls this for each type name it reads. Any name other than ScoreData's full
    /// name throws, so Deserialize fails instead of building that type.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(ScoreData).FullName)
        {
            return typeof(ScoreData);
        }

        throw new SerializationException("Unexpected type in score file: " + typeName);
    }
}
