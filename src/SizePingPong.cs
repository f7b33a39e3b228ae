/*
 * Pulses the uniform scale between the starting x scale and largerScale, sweeping t over 0 to 1
 * and back, with an optional random phase.
 */
using UnityEngine;

public class SizePingPong : MonoBehaviour
{
    float initialScale;

    public float largerScale = 1.2f;

    public float speed = 0.5f;

    float t;
    float pingPongT;

    public float startOffset;
    public bool randomizeStartOffset;

    Vector3 largeScale, smallScale;

    // Start is called before the first frame update
    void Start()
    {
        // Only x is read, so a non-uniform starting scale becomes uniform.
        initialScale = transform.localScale.x;
        smallScale = new Vector3(initialScale, initialScale, initialScale);
        largeScale = new Vector3(largerScale, largerScale, largerScale);

        if(randomizeStartOffset)
        {
            startOffset = Random.Range(0, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        pingPongT += Time.deltaTime * speed;
        // With speed 0.5, one grow-and-shrink cycle takes 4 seconds.
        t = Mathf.PingPong(pingPongT + startOffset, 1);
        transform.localScale = Vector3.Lerp(smallScale, largeScale, t);
    }
}
