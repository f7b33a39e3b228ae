using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class to disable an animator after some seconds
/// </summary>
public class WaitAndDisableAnimator : MonoBehaviour
{
    public float secondsToWait = 5;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitAndDisable());
    }

    IEnumerator WaitAndDisable()
    {
        yield return new WaitForSeconds(secondsToWait);
        // Requires an Animator on the same object. The object stays active and only stops
        // animating.
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
