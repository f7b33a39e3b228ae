using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

	/// <summary>
	/// Application.Quit is ignored in the Unity Editor.
	/// </summary>
	public void ExitNow()
	{
		Application.Quit();
	}
}
