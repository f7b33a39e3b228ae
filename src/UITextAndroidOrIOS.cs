/*
 * Sets this text once at start: iOSText on iPhone players and androidText on every other platform,
 * the editor included.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GooglePlayGames;

public class UITextAndroidOrIOS : MonoBehaviour
{
    public string androidText;

    public string iOSText;

    void Start()
    {
        TextMeshProUGUI myText = GetComponent<TextMeshProUGUI>();

        myText.text = Application.platform == RuntimePlatform.IPhonePlayer ? iOSText : androidText;
    }

    void Update()
    {
    }
}
