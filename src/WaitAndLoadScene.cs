/*
 * Loads sceneToLoad half a second after Start; MainMenu is the default scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitAndLoadScene : MonoBehaviour
{
    public string sceneToLoad = "MainMenu";
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitAndLoad());
    }

    private IEnumerator WaitAndLoad()
    {
        // Scaled time, so a timeScale of zero keeps the scene from loading.
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene(sceneToLoad);

    }

}
