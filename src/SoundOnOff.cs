/*
 * Mutes or unmutes all audio through the global AudioListener volume. The choice is kept in the
 * SoundOn pref, 1 for on and 0 for off, and the button sprite is swapped to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour
{
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
    // Start is called before the first frame update
    void Awake()
    {

		// On a first run with no key, 1 is stored, so sound starts on.
		if (PlayerPrefs.HasKey("SoundOn"))
		{
			if (PlayerPrefs.GetInt("SoundOn") == 1)
			{
				GetComponent<Button>().image.sprite = soundOnSprite;
				AudioListener.volume = 1f;
			}
			else if(PlayerPrefs.GetInt("SoundOn") == 0)
			{
				GetComponent<Button>().image.sprite = soundOffSprite;
				AudioListener.volume = 0f;

			}
		}
		else
		{
			PlayerPrefs.SetInt("SoundOn", 1);
			GetComponent<Button>().image.sprite = soundOnSprite;
			AudioListener.volume = 1f;

		}



    }

	public void SwitchSound()
	{
		// A stored value other than 0 or 1 matches neither branch, so nothing changes.
		if (PlayerPrefs.GetInt("SoundOn") == 1)
		{
			PlayerPrefs.SetInt("SoundOn", 0);
			GetComponent<Button>().image.sprite = soundOffSprite;
			AudioListener.volume = 0f;
		}
		else if (PlayerPrefs.GetInt("SoundOn") == 0)
		{
			PlayerPrefs.SetInt("SoundOn", 1);
			GetComponent<Button>().image.sprite = soundOnSprite;
			AudioListener.volume = 1f;
		}

	}

}
