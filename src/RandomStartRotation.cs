using UnityEngine;

public class RandomStartRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The int range gives whole degrees from 0 to 359 about z.
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
