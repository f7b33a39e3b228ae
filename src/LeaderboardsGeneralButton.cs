/*
 * Opens leaderboards only when signed in; otherwise it starts sign-in through the shared button.
 * An empty leaderboardID shows all leaderboards, and any other value shows just that one.
 */
using GooglePlayGames;
using UnityEngine;

public class LeaderboardsGeneralButton : MonoBehaviour
{
    public string leaderboardID;

    public void ShowAllLeaderboards()
    {
        if (!Social.localUser.authenticated)
        {
            GooglePlaySignInButton.instance.SignInNow();
        }
        else if (leaderboardID == string.Empty)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
        }
    }
}
