/*
 * Drives a panel's Animator through its "isOpen" bool: it opens the panel after a delay at start
 * and can close it again later, or closes it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class to control the Animator states
/// </summary>
public class AnimationManager : MonoBehaviour
{
    Animator _anim;

    public bool isOpenOnStart;
    public float waitingTimeOnStart;
    public bool closeAfterStart;
    public float waitingTimeToClose;

    // Use this for initialization
    void Awake()
    {
        _anim = GetComponent<Animator>();

        if (isOpenOnStart)
        {
            StartCoroutine(WaitAndOpenPanel());
            // Both coroutines start in Awake at the same time, so waitingTimeToClose counts from
            // Awake, not from the opening. With 1 and 3, the panel opens at 1s and closes at 3s.
            if (closeAfterStart)
            {
                StartCoroutine(WaitAndClosePanel());
            }
        }
        else
        {
            ClosePanel();
        }
    }

    private IEnumerator WaitAndOpenPanel()
    {
        yield return new WaitForSeconds(waitingTimeOnStart);
        OpenPanel();
    }

    private IEnumerator WaitAndClosePanel()
    {
        yield return new WaitForSeconds(waitingTimeToClose);
        ClosePanel();
    }

    public void OpenPanel()
    {
        _anim.SetBool("isOpen", true);
    }

    public void ClosePanel()
    {
        _anim.SetBool("isOpen", false);
    }
}
