/*
 * Keeps one persistent sign-in button that drives Play Games authentication and mirrors its state
 * in the button color and info text. Start settles the singleton, hides and disables the button,
 * and signs in automatically when PlayerPrefs calls for it. Update then recolors the button every
 * frame from the authenticated flag. The sign-in callback stores "AuthenticateUser" and, until
 * "HighscoreReportedAfterUpdate" is set, pushes each mode's stored best score to its leaderboard
 * through GameModeManager.
 */
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GooglePlaySignInButton : MonoBehaviour
{
    public static GooglePlaySignInButton instance;

    Button myButton;
    public TextMeshProUGUI infoText;
    public GameObject failedLoginCanvas;

    /// <summary>
    /// The singleton is settled in Start rather than Awake. A duplicate is destroyed and returns
    /// before touching its button or PlayerPrefs.
    /// </summary>
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            Debug.Log("GoogleSignIn instance = me");
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        myButton = GetComponent<Button>();
        // Every use of myButton is null-checked, so the script also works on an object without a
        // Button.
        if (myButton)
        {
            myButton.image.enabled = false;
            myButton.interactable = false;
        }

        //saving if the user clicks on login or not

        //if the player was logged in before, sign in now
        //if this is the first time you start the game after the update, you have to sign in once anyway so the score can be reported
        if (PlayerPrefs.GetInt("AuthenticateUser") == 1 || PlayerPrefs.GetInt("FirstSocialLogin", 1) == 1)
        {
            // "FirstSocialLogin" reads as 1 when absent, so the first run signs in even though
            // "AuthenticateUser" was never set. It is then stored as 0, so later runs sign in
            // automatically only when "AuthenticateUser" is 1.
            SignInNow();
        }
        PlayerPrefs.SetInt("FirstSocialLogin", 0);
    }

    private void Update()
    {
        // This sets the color every frame, white when authenticated and red otherwise. It
        // therefore overrides any color set elsewhere from the next frame on.
        if (Social.localUser.authenticated)
        {
            if (myButton)
            {
                myButton.image.color = Color.white;
            }
            if (infoText)
            {
                infoText.text = "Connected";
            }
        }
        else
        {
            if (myButton)
            {
                myButton.image.color = Color.red;
            }
        }
    }

    public void SignInNow()
    {
        if (!Social.localUser.authenticated)
        {
            if (myButton)
            {
                myButton.image.color = Color.yellow;
            }
            if (infoText)
            {
                infoText.text = "Connecting...";
            }

            // Activate runs before Authenticate so the Social calls go through the Play Games
            // platform. On failure, the callback turns the button red and shows failedLoginCanvas
            // if one is set.
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

            Debug.Log("logging in");
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Debug.Log("logged into google play: " + success);
                    if (myButton)
                    {
                        myButton.image.color = Color.white;
                    }
                    if (infoText)
                    {
                        infoText.text = "Connected";
                    }

                    PlayerPrefs.SetInt("AuthenticateUser", 1);

                    // The leaderboard backfill runs only while this flag is still 0.
                    // ReportHighscoresOnFirstLogin sets it to 1 when it finishes.
                    if (PlayerPrefs.GetInt("HighscoreReportedAfterUpdate", 0) == 0)
                    {
                        ReportHighscoresOnFirstLogin();
                    }
                }
                else
                {
                    Debug.Log("logged into google play: " + success);
                    if (myButton)
                    {
                        myButton.image.color = Color.red;
                    }
                    if (infoText)
                    {
                        infoText.text = "Connecting failed";
                    }

                    if (failedLoginCanvas)
                    {
                        failedLoginCanvas.SetActive(true);
                    }
                }
            });
            
        }
    }

    //this is done once when the game updates, so that the leaderboards contain the players' old highscore
    public void ReportHighscoresOnFirstLogin()
    {
        // Each mode is read through LoadHighscoreEnum, so highscoreInCurrentMode stays unchanged.
        // Modes with no file or a zero score are skipped, and each report's success result is
        // ignored.
        int score = GameModeManager.instance.LoadHighscoreEnum(GameModeManager.PlayerCountEnum.OnePlayer);
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_1player_score, (bool success) => { });
        }
        score = GameModeManager.instance.LoadHighscoreEnum(GameModeManager.PlayerCountEnum.TwoPlayer);
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_2player_score, (bool success) => { });
        }
        score = GameModeManager.instance.LoadHighscoreEnum(GameModeManager.PlayerCountEnum.ThreePlayer);
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_3player_score, (bool success) => { });
        }
        score = GameModeManager.instance.LoadHighscoreEnum(GameModeManager.PlayerCountEnum.FourPlayer);
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_4player_score, (bool success) => { });
        }

        PlayerPrefs.SetInt("HighscoreReportedAfterUpdate", 1);
    }

    public void SignInOrOutNow()
    {
        if (!Social.localUser.authenticated)
        {
            SignInNow();
        }
        else
        {
            SignOutNow();
        }
    }

    public void SignOutNow()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();

        if (infoText)
        {
            infoText.text = "Disconnected";
        }

        // With this flag at 0 and Start having already cleared "FirstSocialLogin", later starts no
        // longer sign in automatically.
        PlayerPrefs.SetInt("AuthenticateUser", 0);
    }
}
