using UnityEngine;

public class OrbitAroundObject : MonoBehaviour
{
    public Transform objectToOrbit;

    Quaternion initialRotation;
    public float speed = 15;

    // Start is called before the first frame update
    void Start()
    {
        initialRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Orbits around the z axis through the target, then restores the rotation so only the
        // position changes.
        transform.RotateAround(objectToOrbit.position, new Vector3(0, 0, 1), speed * Time.deltaTime);
        transform.rotation = initialRotation;
    }
}
