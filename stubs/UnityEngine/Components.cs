// Stand-in for Unity's built-in components: physics bodies and colliders (contacts come from
// the host; nothing is simulated), camera, animator, audio, renderers, materials and TextMesh.
// They keep the values set on them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>One physics step of 0.02 s under the force.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * 0.02f;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial(string name = "") { this.name = name; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
    }

    public class SphereCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                .Where(c =>
                {
                    Vector3 s = c.transform.localScale;
                    return Vector3.Distance(c.transform.position, position) <= radius + Math.Max(s.x, Math.Max(s.y, s.z)) / 2f;
                }).ToArray();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>Orthographic: through the camera's transform onto the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                (local.y / orthographicSize + 1f) / 2f * Screen.height, local.z);
        }
    }

    public struct AnimatorStateInfo { }

    /// <summary>Keeps its bool parameters; it runs no state machine, so the host calls OnStateEnter.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public IReadOnlyDictionary<string, bool> parameters => bools;
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public AudioClip lastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
            Console.WriteLine("sound: " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material(string name = "") { this.name = name; }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : default;
    }

    public class Renderer : Component
    {
        Material shared, own;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => own ?? shared; set { shared = value; own = null; } }

        /// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
        public Material material
        {
            get => own ??= new Material(shared?.name + " (Instance)") { color = shared?.color ?? Color.white };
            set => own = value;
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest) => Copy(block, dest);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => Copy(properties, block);

        static void Copy(MaterialPropertyBlock from, MaterialPropertyBlock to)
        {
            to.values.Clear();
            foreach (var p in from.values) to.values[p.Key] = p.Value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; material = new Material(name); }
        public Material material { get; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
