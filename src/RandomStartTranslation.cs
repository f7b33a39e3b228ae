using UnityEngine;

public class RandomStartTranslation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A one-time shift in local space of up to 4 units on x and y.
        transform.Translate(Random.Range(-4f,4f), Random.Range(-4f,4f),0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
