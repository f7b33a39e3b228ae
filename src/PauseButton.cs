/*
 * Pauses by setting timeScale to 0 and resumes at 1, tracking the state so PauseOrUnpause can
 * toggle it. Start always unpauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    bool gameIsPaused;

    void Start()
    {
        UnpauseGame();
    }

    public void PauseGame()
    {
        Time.timeScale = 0f;
        gameIsPaused = true;
    }

    public void UnpauseGame()
    {
        gameIsPaused = false;
        Time.timeScale = 1f;
    }

    public void PauseOrUnpause()
    {
        if (gameIsPaused)
        {
            UnpauseGame();
        }
        else
        {
            PauseGame();
        }
    }

    public void WaitAndUnpauseGame(float waitingTime)
    {
        StartCoroutine(WaitUnpauseGame(waitingTime));
    }

    IEnumerator WaitUnpauseGame(float t)
    {
        // This waits in real time, because a scaled wait would never finish while timeScale is 0.
        yield return new WaitForSecondsRealtime(t);

        UnpauseGame();
    }
}
