/*
 * Moves the object back and forth from its starting position along y or x, up to distance units,
 * driven by PingPong on time; a random phase can desynchronize platforms.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    Vector3 initialPosition;
    public float startOffset;

    public bool movingVertically = true;

    public float speed = 4;
    public float distance = 30;

    public bool randomizeStartOffset = true;

    // Start is called before the first frame update
    void Start()
    {
        initialPosition = transform.position;
        if(randomizeStartOffset)
        {
            // Random phase within [0, 2 × distance), which is one full PingPong cycle.
            startOffset = Random.Range(0, distance * 2);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(movingVertically)
        {
            // With speed 4 and distance 30, the far end is reached 7.5 seconds after phase zero.
            transform.position = new Vector3(initialPosition.x, 
                initialPosition.y + Mathf.PingPong(Time.time * speed + startOffset, distance), initialPosition.z);
        }
        else
        {
            transform.position = new Vector3(initialPosition.x + Mathf.PingPong(Time.time * speed + startOffset, distance),
                initialPosition.y, initialPosition.z);
        }
        
    }
}
