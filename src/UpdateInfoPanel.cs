/*
 * Shows an update-info panel once. If the pref named by playerPrefUpdateString is unset or 0, it
 * waits initialWaitingTime seconds, opens the panel through AnimationManager and stores 1, so
 * later runs skip it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateInfoPanel : MonoBehaviour
{
	public float initialWaitingTime = 5f;

    public string playerPrefUpdateString = "Update_Topic";

    // Start is called before the first frame update
    void Start()
    {
		if(PlayerPrefs.GetInt(playerPrefUpdateString, 0) == 0)
		{
            StartCoroutine(WaitAndShowPanel());
        }
    }

    IEnumerator WaitAndShowPanel()
	{
		yield return new WaitForSeconds(initialWaitingTime);

		GetComponent<AnimationManager>().OpenPanel();
        // The pref is set only after the panel opens. If the object is destroyed during the wait,
        // the panel will show again next time.
        PlayerPrefs.SetInt(playerPrefUpdateString, 1);

    }

}
