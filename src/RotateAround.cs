using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public Vector3 direction;
    public float speed = 5;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The angle is applied per frame, not per second, so the turn rate follows the frame rate.
        transform.Rotate(direction * speed);
    }
}
