/*
 * Grows an orthographic camera on wake so worldWidthInUnits of world fit across the screen width,
 * but never shrinks its preset size.
 */
using UnityEngine;

public class AdjustCameraSize : MonoBehaviour
{
    public float worldWidthInUnits = 20;
    void Awake()
    {
        float oldCameraSize = GetComponent<Camera>().orthographicSize;

        float screenRatio = (float)Screen.width / Screen.height;
        // For example, 20 units on a 16:9 screen gives 11.25, so the size becomes 5.625.
        float desiredSize = worldWidthInUnits / screenRatio;

        if(desiredSize / 2 > oldCameraSize)
        {
            GetComponent<Camera>().orthographicSize = (desiredSize / 2);
        }
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
