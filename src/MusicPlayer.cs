using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	public static MusicPlayer instance;
	// Start is called before the first frame update
	void Start()
	{

		// The first instance survives scene loads. Later copies destroy themselves, so only one
		// player remains.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);

		}
		else
		{
			Destroy(this.gameObject);
		}

	}

	// Update is called once per frame
	void Update()
	{

	}
}
