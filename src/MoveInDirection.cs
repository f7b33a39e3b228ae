/*
 * Moves the object each frame along direction in its local space, at speed plus a temporary boost
 * that decays linearly to zero.
 */
using UnityEngine;

public class MoveInDirection : MonoBehaviour
{
    public Vector3 direction;
    public float speed;

    public float temporarySpeedBoost;
    public float speedBoostReduction = 2f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(direction * (speed + temporarySpeedBoost) * Time.deltaTime);

        if(temporarySpeedBoost > 0)
        {
            // With a reduction of 2, a boost of 3 fades out in 1.5 seconds.
            temporarySpeedBoost -= Time.deltaTime * speedBoostReduction;
            if(temporarySpeedBoost < 0)
            {
                temporarySpeedBoost = 0;
            }
        }
    }

    /// <summary>
    /// Boosts stack by addition.
    /// </summary>
    public void AddTemporarySpeedBoost(float value)
    {
        temporarySpeedBoost += value;
    }
}
