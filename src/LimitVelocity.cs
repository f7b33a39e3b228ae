using UnityEngine;

public class LimitVelocity : MonoBehaviour
{
    Rigidbody2D myRigidbody;

    public float maxVelocityMagnitude = 5;

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Works on a Rigidbody2D. It clamps the speed to the maximum while keeping direction,
        // checked once per rendered frame.
        if(myRigidbody.velocity.magnitude > maxVelocityMagnitude)
        {
            myRigidbody.velocity = myRigidbody.velocity.normalized * maxVelocityMagnitude;
        }
    }

    
}
