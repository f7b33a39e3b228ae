/*
 * Loads a scene by name, either at once or after a one-second coroutine delay, and can quit the
 * application after half a second. Each delayed call starts its own coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

	public void LoadLevelNow(string levelName)
	{
		SceneManager.LoadScene(levelName);
	}


	public void WaitAndLoadLevel(string levelName)
    {
        StartCoroutine(WaitAndLoadNow(levelName));


    }

    private IEnumerator WaitAndLoadNow(string levelName)
    {
        // WaitForSeconds counts scaled time, so a timeScale of zero stops the wait from ever
        // ending.
        yield return new WaitForSeconds(1f);

		SceneManager.LoadScene(levelName);

	}

	public void WaitAndExitApp()
	{
        StartCoroutine(WaitAndExitNow());

	}

	private IEnumerator WaitAndExitNow()
	{
		yield return new WaitForSeconds(0.5f);

		Application.Quit();

	}
}
