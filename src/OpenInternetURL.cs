/*
 * Opens the given URL with the platform's default handler, such as a browser.
 */
using UnityEngine;


public class OpenInternetURL : MonoBehaviour {

    public void ShowWebsite(string url)
    {
        Application.OpenURL(url);
    }

}
