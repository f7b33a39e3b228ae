using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GooglePlayGames;

public class UITextAndroidOrIOS : MonoBehaviour
{
    public string androidText;

    public string iOSText;

    /// <summary>
    /// Always shows the Android text; iOSText is never used.
    /// </summary>
    void Start()
    {
        TextMeshProUGUI myText = GetComponent<TextMeshProUGUI>();

        myText.text = androidText;
    }

    void Update()
    {
    }
}
