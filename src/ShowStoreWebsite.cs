using UnityEngine;

public class ShowStoreWebsite : MonoBehaviour
{
    string storeURL;
    public string appStoreID;

    // Start is called before the first frame update
    void Start()
    {
        //this is the url to your game on google play store
        storeURL = "https://play.google.com/store/apps/details?id=" + Application.identifier;
    }

    public void ShowWebsite()
    {
        Debug.Log("Rate App: " + storeURL);
        //open url
        Application.OpenURL(storeURL);
        //save to playerprefs that the app has been rated, so that the star doesnt show up anymore
        PlayerPrefs.SetInt("AppAlreadyRated", 1);
    }
}
