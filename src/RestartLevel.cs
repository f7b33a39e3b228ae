using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

	public void RestartNow()
	{
		// Reloads the active scene by name, so all its objects start over.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
