/*
 * Shows a ball count as 3D text and picks its color by thresholds. It fetches the text and
 * Animator in Start, so SetText must not be called before Start has run.
 */
using TMPro;
using UnityEngine;

public class BallInfoText : MonoBehaviour
{
    TextMeshPro myTextMesh;
    Animator anim;

    public int mediumBallCount = 5;
    public int lowBallCount = 3;

    public Color highCountColor = Color.green;
    public Color mediumCountColor = Color.yellow;
    public Color lowCountColor = Color.red;
    public Color zeroCountColor = Color.red;

    void Start()
    {
        myTextMesh = GetComponent<TextMeshPro>();

        anim = GetComponent<Animator>();
    }

    public void SetText(int t)
    {
        myTextMesh.text = t.ToString();

        // Checks run top down and the first match wins. With the defaults (low 3, medium 5), 0
        // gets the zero color and sets the animator's "lowBallCount" flag, 2 is red, 4 yellow and
        // 6 green.
        if (t <= 0)
        {
            anim.SetBool("lowBallCount", true);
            myTextMesh.color = zeroCountColor;
        }
        else if (t <= lowBallCount)
        {
            anim.SetBool("lowBallCount", false);
            myTextMesh.color = lowCountColor;
        }
        else if (t <= mediumBallCount)
        {
            anim.SetBool("lowBallCount", false);
            myTextMesh.color = mediumCountColor;
        }
        else
        {
            anim.SetBool("lowBallCount", false);
            myTextMesh.color = highCountColor;
        }
    }
}
