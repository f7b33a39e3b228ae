using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The class to handle if you watch the video to get an extra live
/// </summary>
public class ExtraLifeForVideoButton : MonoBehaviour
{
    public TextMeshProUGUI timerTextMesh;
    public Image timerIndicatorImage;

    bool isCounting = false;
    public Animator panelAnimator;

    public float timeLeft = 6;
    [Tooltip("If blank, open ReplayPanel ... needed in challenges")]
    public string levelToLoadOnTimerEnd = "ScoreScene"; // the scene to load when the timer hits zero ... if empty we open the ReplayPanel in the ScoreScreen 

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isCounting)
        {
            // Counts down 6 seconds by default once StartCounting is called.
            this.timeLeft -= Time.deltaTime;

            // Ceil shows whole seconds, so 5.3 left displays "6".
            this.timerTextMesh.text = Mathf.Ceil(this.timeLeft).ToString();
            // The ring refills each second. The fraction 0.25 gives fillAmount 0.75, so the ring
            // empties across the second.
            this.timerIndicatorImage.fillAmount = Mathf.Lerp(1, 0, (this.timeLeft % 1));
            
            if (this.timeLeft <= 0f)
            {
                // Stops counting first, so the end action runs only once.
                this.isCounting = false;

                // With an empty string the ReplayPanel opens instead of loading a scene, which
                // challenges need.
                if (levelToLoadOnTimerEnd != string.Empty) // in case we have no level to load open the ReplayPanel
                    StartCoroutine(ClosePanelAndLoadNextScene());
                else
                    OpenReplayPanel();
            }
        }
    }

    public void StartCounting()
    {
        this.isCounting = true;
    }

    public void StopCounting()
    {
        this.isCounting = false;
    }

    IEnumerator ClosePanelAndLoadNextScene()
    {
        panelAnimator.SetBool("isOpen", false);

        // Needs an object named "BlackPanel" with an Animator in the scene. The one-second wait
        // lets it fade before the load.
        GameObject.Find("BlackPanel").GetComponent<Animator>().SetBool("isOpen", true); // open the black panel
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(levelToLoadOnTimerEnd);
    }

    void OpenReplayPanel()
    {
        panelAnimator.SetBool("isOpen", false); // close the window after rewarded ad

        // Needs an object named "ReplayPanel" with an Animator in the active scene.
        GameObject.Find("ReplayPanel").GetComponent<Animator>().SetBool("isOpen", true);
        if(ShowAdAfterGame.Instance)
        {
            ShowAdAfterGame.Instance.TryToShowAdd();
        }
    }
}
