using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, in a fresh data folder, and reads what it shows.</summary>
public static class Game
{
    static StringWriter output;
    public static string Output => output.ToString();

    public static void Fresh()
    {
        string folder = Path.Combine(Path.GetTempPath(), "ballmerge-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Start();
    }

    /// <summary>A new start of the program with the data it saved so far: loading scene, then the menu.</summary>
    public static void Start()
    {
        Console.SetOut(output = new StringWriter());
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Run(1f);
    }

    /// <summary>From the menu into the level for the player count, as its button does.</summary>
    public static void Play(int players)
    {
        PlayerPrefs.SetInt("PlayerCount", players - 1);
        Get<PlayerCountManager>("PlayerCount").ShowCurrentLevelSelection();
        Get<PlayerCountManager>("PlayerCount").LoadCurrentSelectedLevel();
        Engine.Run(0.1f);
    }

    /// <summary>Holds the cannons: the volley that starts after 3 s finds them already counting.</summary>
    public static void HoldFire() => Get<ShootingManager>("ShootingManager").isCounting = true;

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<TMP_Text>(name).text;
    public static bool Open(string name) => Get<Animator>(name).GetBool("isOpen");
}
