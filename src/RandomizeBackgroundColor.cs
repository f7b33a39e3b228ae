/*
 * On Start, picks one random entry from colors and applies it to this camera's background and to
 * each listed object's material.
 */
using UnityEngine;

public class RandomizeBackgroundColor : MonoBehaviour
{
    int chosenColorIndex;
    public Color[] colors;

    public GameObject[] applyColorToGameobjects;

    // Start is called before the first frame update
    void Start()
    {
        // The integer Range excludes its upper bound, so the index is valid; an empty array throws
        // on the next line.
        chosenColorIndex = Random.Range(0, colors.Length);
        Color chosenColor = colors[chosenColorIndex];

        GetComponent<Camera>().backgroundColor = chosenColor;
        for(int i = 0; i < applyColorToGameobjects.Length; i ++)
        {
            applyColorToGameobjects[i].GetComponent<Renderer>().material.color = chosenColor;
        }
    }

    int testModeIndex = 0;
}
