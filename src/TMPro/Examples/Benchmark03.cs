/*
 * Spawns NumberOfNPC text objects at the origin as a benchmark load. Each one shows a yellow @ at
 * font size 96, so all of them overlap. A SpawnType of 0 uses TextMeshPro; any other value uses a
 * legacy TextMesh with TheFont, which must then be assigned.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        // Use this for initialization
        void Awake()
        {

        }

        void Start()
        {
            // With NumberOfNPC at zero or below, nothing is spawned.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    // Color32(255, 255, 0, 255) is opaque yellow.
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                    TextMesh text = go.AddComponent<TextMesh>();
                    // The renderer is given the font's own material before the font itself is
                    // assigned, so the legacy mesh draws with the atlas that matches TheFont.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;
                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
