// The start: plays Unity's part. It registers the game's scenes, loads the loading scene, and
// turns typed commands into what Unity would deliver (button clicks, drags, contacts, time).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Step(1f / 60f);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Command(words)) break;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("usage: show | click OBJECT METHOD [ARG] | drag OBJECT X Y | touch A B | leave A B | wait SECONDS | quit");
            }
        }
    }

    static bool Command(string[] words)
    {
        switch (words[0])
        {
            case "show": Show(); break;
            case "click": Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
            case "drag":
                var data = new PointerEventData { position = new Vector2(float.Parse(words[2]), float.Parse(words[3])) };
                var target = Find(words[1]);
                foreach (var handler in target?.GetComponents<IPointerDownHandler>() ?? new IPointerDownHandler[0]) handler.OnPointerDown(data);
                foreach (var handler in target?.GetComponents<IDragHandler>() ?? new IDragHandler[0]) handler.OnDrag(data);
                break;
            case "touch":
            case "leave":
                GameObject a = Find(words[1]), b = Find(words[2]);
                if (a && b) Engine.Contact(a, b, words[0] == "leave");
                break;
            case "wait": Engine.Run(float.Parse(words[1])); break;
            case "quit": return false;
            default: throw new ArgumentException(words[0]);
        }
        return true;
    }

    static GameObject Find(string nameOrNumber)
    {
        var all = Engine.SceneObjects().ToList();
        var found = int.TryParse(nameOrNumber, out int n) && n >= 0 && n < all.Count ? all[n] : all.FirstOrDefault(g => g.name == nameOrNumber);
        if (!found) Console.WriteLine("no active object " + nameOrNumber);
        return found;
    }

    static void Click(GameObject target, string method, string arg)
    {
        if (!target) return;
        foreach (var component in target.GetComponents<Component>())
        {
            var m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            var parameters = m.GetParameters();
            try
            {
                m.Invoke(component, parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(arg ?? "", parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return;
        }
        Console.WriteLine(target.name + " has no method " + method);
    }

    static void Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("F2"));
        int i = 0;
        foreach (var g in Engine.SceneObjects())
        {
            string line = $"#{i++} {g.name} at {g.transform.position} scale {g.transform.localScale}";
            if (g.transform.eulerAngles != Vector3.zero) line += " rotation " + g.transform.eulerAngles;
            var text = g.GetComponent<TMP_Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(text)) line += $" text \"{text}\"";
            var animator = g.GetComponent<Animator>();
            if (animator && animator.parameters.Count > 0)
                line += " animator " + string.Join(",", animator.parameters.Select(p => p.Key + "=" + p.Value));
            var image = g.GetComponent<UnityEngine.UI.Image>();
            if (image) line += $" sprite {image.sprite?.name ?? "none"} fill {image.fillAmount:F2}";
            var camera = g.GetComponent<Camera>();
            if (camera) line += $" size {camera.orthographicSize:F2} background {camera.backgroundColor}";
            var renderer = g.GetComponent<Renderer>();
            if (renderer && renderer.sharedMaterial != null) line += " color " + renderer.sharedMaterial.color;
            var body = g.GetComponent<Rigidbody>();
            if (body) line += " velocity " + body.velocity;
            Console.WriteLine(line);
        }
    }
}
