using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour, so adding it changes nothing.
/// </summary>
public class WaitAndOpenAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
