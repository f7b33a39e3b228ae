/*
 * Keeps a running score and shows it on a TextMeshPro label. Each gain is also passed to
 * BallCountManager and, if one exists, to ShowAdAfterGame. SaveScore stores the score through
 * GameModeManager only when it beats the loaded high score, and only after a short real-time
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ScoreText : MonoBehaviour
{
    public int score;

	private TextMeshProUGUI myTextMesh;
	private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        myTextMesh = GetComponent<TextMeshProUGUI>();

        myTextMesh.text = score.ToString();

		anim = GetComponent<Animator>();

    }

    public void IncreaseScore(int value)
    {
        score += value;

        myTextMesh.text = score.ToString();

        // The Animator is optional; without one the score still updates.
        if (anim)
        {
            anim.SetBool("isOpen", true);
        }


        // The comparison is strict, so scoring exactly the threshold does not set the flag.
        if (score > BallCountManager.instance.allowBlackBallsScore)
        {
            BallCountManager.instance.allowBlackBalls = true;
        }


        if(ShowAdAfterGame.Instance)
        {
            ShowAdAfterGame.Instance.IncreaseScore(value);
        }


    }


    public void SaveScore()
    {
        if(GameModeManager.instance.LoadHighscore() < score)
        {
            StartCoroutine(WaitAndSaveScore());
        }
    }

    private IEnumerator WaitAndSaveScore()
    {
        // Real-time wait, so it still finishes when timeScale is zero.
        yield return new WaitForSecondsRealtime(0.3f);

        GameModeManager.instance.highscoreInCurrentMode = score;
        GameModeManager.instance.SaveScore();


    }
}
