using UnityEngine;

public class WaitAndDestroy : MonoBehaviour
{
    public float timeToWait = 1f;
    
    // Start is called before the first frame update
    void Start()
    {
        // The GameObject is removed timeToWait seconds after Start.
        Destroy(gameObject, timeToWait);
    }
}
