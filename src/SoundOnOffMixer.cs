/*
 * Toggles one exposed AudioMixer parameter between +1 and -90 and keeps the choice in a pref whose
 * name can be set. The button sprite is swapped to match. Every switch sends a soundOnOff
 * analytics event that uses the parameter name as its key and On or Off as its value. The global
 * AudioListener volume is not touched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Analytics;

public class SoundOnOffMixer : MonoBehaviour
{
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

    public AudioMixer myMixer;
    public string variableNameOnMixer = "EffectsVolume";
    public string playerPrefVariable = "SoundOn";

	void Start()
	{
        // This read falls back to 0, while the checks below fall back to 1. Only the log uses this
        // value.
        Debug.Log("sound variable: " + variableNameOnMixer + ", " + PlayerPrefs.GetInt(playerPrefVariable));

        // A missing pref counts as on.
        if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 1)
		{
			GetComponent<Button>().image.sprite = soundOnSprite;
            myMixer.SetFloat(variableNameOnMixer, +1f);
		}
		else if(PlayerPrefs.GetInt(playerPrefVariable) == 0)
		{
			GetComponent<Button>().image.sprite = soundOffSprite;
            myMixer.SetFloat(variableNameOnMixer, -90f);

		}
    }

	public void SwitchSound()
	{
        if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 1)
		{
            PlayerPrefs.SetInt(playerPrefVariable, 0);
			GetComponent<Button>().image.sprite = soundOffSprite;
            myMixer.SetFloat(variableNameOnMixer, -90f);

            // Sent only when sound is switched off; the branch below sends the matching On event.
            Analytics.CustomEvent("soundOnOff", new Dictionary<string, object>
            {
                { variableNameOnMixer, "Off" }
            });
		}
		else if (PlayerPrefs.GetInt(playerPrefVariable, 1) == 0)
		{
            PlayerPrefs.SetInt(playerPrefVariable, 1);
			GetComponent<Button>().image.sprite = soundOnSprite;
            myMixer.SetFloat(variableNameOnMixer, +1f);

            Analytics.CustomEvent("soundOnOff", new Dictionary<string, object>
            {
                { variableNameOnMixer, "On" }
            });
		}

	}
}
