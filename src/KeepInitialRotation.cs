using UnityEngine;

public class KeepInitialRotation : MonoBehaviour
{
    Quaternion initialRotation;

    // Start is called before the first frame update
    void Start()
    {
        initialRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Rewrites the start rotation every frame, undoing any rotation from parents or physics.
        transform.rotation = initialRotation;
    }
}
