using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    public Transform target;
    public float speed;

    Vector2 direction;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Constant speed, stopping exactly on the target. target must be assigned.
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}
