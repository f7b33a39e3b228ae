using UnityEngine;

/// <summary>
/// Class to disable a button if not on an Apple platform
/// </summary>
public class DisableButtonIfNotIOS : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Leaves the object active only on macOS, iPhone and tvOS players. Editor and other
        // platforms are disabled.
        if (Application.platform != RuntimePlatform.OSXPlayer
        && Application.platform != RuntimePlatform.IPhonePlayer
        && Application.platform != RuntimePlatform.tvOS)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
