using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    public static FPSCounter instance;
    TextMeshProUGUI myTextMesh;
    float deltaT;
    
    // Start is called before the first frame update
    void Start()
    {
        // The first counter persists across scenes, and later copies destroy themselves.
        if(instance == null)
        {
            instance = this;
            myTextMesh = GetComponentInChildren<TextMeshProUGUI>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroy waits for the frame's end; this copy has no text mesh to update until then.
            enabled = false;
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A moving average weighting each frame by 0.1, using unscaled time so time scale does not
        // skew it. It starts from zero, so early readings show a high fps.
        deltaT += (Time.unscaledDeltaTime - deltaT) * 0.1f;
        float ms = deltaT * 1000.0f;
        float fps = 1.0f / deltaT;

        // ms is padded to four integer digits with one decimal, and fps is rounded to a whole
        // number.
        string text = string.Format("{0:0000.0} ms ({1:0.} fps)", ms, fps);
        myTextMesh.text = text;
    }
}
