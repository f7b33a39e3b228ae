// Stand-in for Unity's runtime services: Time, Debug, PlayerPrefs (kept in one file in
// Application.persistentDataPath), Application, Screen, the yield instructions and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, tvOS }

    public static class Application
    {
        /// <summary>The folder named by the environment variable PERSISTENT_DATA_PATH, else ~/.ballmerge.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ballmerge");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Defaults to Android and can be set in this stub, unlike Unity, where it is read-only and
        /// reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string identifier { get; set; } = "com.example.ballmerge";
        public static bool quitRequested { get; set; }
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        /// <summary>
        /// Only prints and raises quitRequested in this stub, unlike Unity, which ends the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Rewrites the whole file on every call in this stub, unlike Unity, which keeps changes in
        /// memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal readonly float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
