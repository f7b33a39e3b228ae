// Stand-in for Unity's modules that the game calls: UI (Button, Image), EventSystems (pointer
// handlers), SceneManagement, Audio (AudioMixer), Analytics and Advertisements (Unity Ads). Ads
// and analytics write what they would do to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : Behaviour
    {
        Image target;
        public bool interactable { get; set; } = true;
        public Image image { get => target ? target : GetComponent<Image>(); set => target = value; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Whether a Unity Ads video is ready; true unless a test says otherwise.</summary>
        public static bool ready { get; set; } = true;
        public static bool IsReady(string placementId) => ready;
        public static void Show(string placementId) => Console.WriteLine("Unity Ads shown: " + placementId);
    }
}
