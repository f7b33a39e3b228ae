/*
 * Gives the attached AudioSource a random pitch between minValue and maxValue in Start. If
 * keepSwitching is set, it picks a new pitch every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitchVariation : MonoBehaviour
{
    public bool keepSwitching;

    private AudioSource myAudio;

	public float minValue = 0.95f;
	public float maxValue = 1.05f;

	// Start is called before the first frame update
	void Start()
	{
        myAudio = GetComponent<AudioSource>();

		// With no AudioSource nothing happens, and the coroutine is never started.
		if (myAudio)
		{
			myAudio.pitch = Random.Range(minValue, maxValue);

            if (keepSwitching)
            {
                StartCoroutine(KeepSwitchingPitch());
            }

		}
	}

	// Update is called once per frame
	void Update()
	{

	}

    private IEnumerator KeepSwitchingPitch()
    {

        // Clearing keepSwitching ends the loop once the current wait is over.
        while (keepSwitching)
        {
            yield return new WaitForSeconds(0.5f); 


			myAudio.pitch = Random.Range(minValue, maxValue);
        }
    }

}
