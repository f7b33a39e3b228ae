/*
 * Drives one colored ball. When it touches another ball of the same type, the faster one (the one
 * with the larger z at equal speed, or a Black ball of any pairing) absorbs the other: their
 * mergeAmount values are summed, the position is averaged and particles spawn. Scale and Rigidbody
 * mass follow mergeAmount, mapped between minSize and maxSize against maxMergeAmount, which Start
 * copies from BallCountManager. Reaching maxMergeAmount, or any merge by a Black ball, starts a
 * three-second pulsing destroy sequence that grants bonus balls and score. Resizing runs as a
 * coroutine, and AdjustSize and AdjustSizeImmediately both first call StopAllCoroutines.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BallScript : MonoBehaviour
{
    public enum BallType {Red, Blue, Green, Purple, Black}
    public BallType myBallType;
    public GameObject bonusBallPrefab;
    /// <summary>
    /// Cached in Start and also read by other balls through otherBall.myBody when they hand their
    /// velocity over.
    /// </summary>
    Rigidbody myBody;

    public PhysicMaterial bouncyMaterial, notBouncyMaterial;

    /// <summary>
    /// Number of balls merged into this one, defaulting to 1. It drives scale, mass, particle size
    /// and the bonus count.
    /// </summary>
    public float mergeAmount = 1;
    /// <summary>
    /// Start overwrites this from BallCountManager, so the inspector value only holds before Start.
    /// </summary>
    public float maxMergeAmount = 5;

    public float minSize = .5f;
    public float maxSize = 2.5f;

    /// <summary>
    /// Cleared once this ball is absorbed or starts its destroy sequence, so the same contact
    /// cannot merge it twice.
    /// </summary>
    public bool canBeMerged = true;

    public GameObject mergeParticles;

    public GameObject plusBallsTextPrefab;

    /// <summary>
    /// The pulse only fades halfway toward this tint, because the lerp factor t / 2 peaks at 0.5.
    /// </summary>
    public Color destroyColor = Color.blue;

    public AudioClip bubbleExplodeSound;

    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody>();
        maxMergeAmount = BallCountManager.instance.gameMaxMergeAmount;
        // Growing from 0 animates the spawn: at speed 0.2 the step is 0.02 per frame, so an amount
        // of 1 takes 50 frames.
        AdjustSize(0, mergeAmount, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision other) {
        if(other.gameObject.CompareTag("Ball")) {
            // Switches to layer 9 on any ball contact, the same layer OnTriggerExit sets.
            gameObject.layer = 9;

            BallScript otherBall = other.gameObject.GetComponent<BallScript>();

            // Both balls get this callback. This branch runs while both are still mergeable, and a
            // Black ball merges with any type.
            if(((otherBall.GetBallType() == myBallType) && (canBeMerged) && otherBall.canBeMerged) || (myBallType == BallType.Black && canBeMerged && otherBall.canBeMerged)) // If other ball has same color, we merge ball together
            {
                // Decides which side absorbs: the faster ball, the larger z on equal speed, or a
                // Black ball.
                if(GetSpeed() > otherBall.GetSpeed() || (GetSpeed() == otherBall.GetSpeed() && transform.position.z > other.gameObject.transform.position.z) || myBallType == BallType.Black)
                {
                    // Marked before Destroy, which only takes effect at frame end, so the other
                    // ball's own callback sees it as already absorbed.
                    otherBall.canBeMerged = false;
                    myBody.velocity += otherBall.GetDirection(); // Add other ball's velocity to this one..
                    
                    // Update size (small ball is wrapped inside other ball)
                    float oldMergeAmount = mergeAmount;
                    // The animation starts from the larger of the two old amounts, since the small
                    // ball is wrapped inside; for example, 1 absorbing 3 grows from 3 to 4.
                    if(otherBall.mergeAmount > mergeAmount)
                    {
                        oldMergeAmount = otherBall.mergeAmount;
                    }

                    float newMergeAmount = mergeAmount + otherBall.mergeAmount;
                    mergeAmount = mergeAmount + otherBall.mergeAmount;
                    

                    // The survivor jumps to the midpoint of both centers.
                    Vector3 position = (transform.position + other.transform.position) / 2;
                    transform.position = position;

                    GameObject particle = Instantiate(mergeParticles, position, Quaternion.identity);
                    // Particles scale with the merged size relative to the maximum; for example, 2
                    // of 5 gives 0.56 times the prefab scale.
                    particle.transform.localScale *= newMergeAmount / maxMergeAmount * 1.4f;


                    Destroy(other.gameObject); // Destory other ball..

                    // A Black ball is removed after absorbing, whatever the amount.
                    if(mergeAmount >= maxMergeAmount || myBallType == BallType.Black) // If max ball size achieved --> Destroy ball!
                    {
                        if(myBallType != BallType.Black)
                        {
                            // Sets mergeAmount to exactly maxMergeAmount with the matching full
                            // scale and stops any running grow animation.
                            AdjustSizeImmediately(maxMergeAmount);
                        }
                        else
                        {
                            // A Black ball takes the absorbed ball's amount, so its burst matches
                            // that ball's size.
                            AdjustSizeImmediately(otherBall.mergeAmount);
                        }
                        // canBeMerged is still true here, because the branch requires it, so the
                        // destroy sequence starts.
                        DestroyBall();
                    }
                    else // Adjust size
                    {
                        // An ordinary merge adds one point; nothing is added if the scene has no
                        // ScoreText.
                        ScoreText tmpScoreText = FindObjectOfType<ScoreText>();
                        if(tmpScoreText)
                        {   tmpScoreText.IncreaseScore(1);   }

                        // Speed 0.8 grows by 0.08 per frame, so growing from 3 to 4 takes about 13
                        // frames.
                        AdjustSize(oldMergeAmount, newMergeAmount, 0.8f);


                    }
                }
            }
            else if((otherBall.GetBallType() == myBallType) && (canBeMerged) && (!otherBall.canBeMerged) && myBallType != BallType.Black)
            {
                // Reached when the other same-type ball is no longer mergeable, because it is
                // already absorbed or destroying. This ball gives it its velocity and amount, then
                // removes itself.
                otherBall.myBody.velocity += GetDirection(); // Add this ball's velocity to other ball..

                // During a destroy sequence this raises the overflow paid out as bonus; for
                // example, 5 plus 2 gives a bonus of 2.
                otherBall.mergeAmount += mergeAmount;

                Vector3 position = (transform.position + other.transform.position) / 2;
                GameObject particle = Instantiate(mergeParticles, position, Quaternion.identity);
                particle.transform.localScale *= mergeAmount / maxMergeAmount * 1.4f;

                Destroy(gameObject); // Destory this ball..
            }
        }
    }

    /// <summary>
    /// Wait and destroy ball, giant scale and change color
    /// </summary>
    public void DestroyBall()
    {
        // A second call on a ball that is already destroying or absorbed does nothing.
        if(canBeMerged)
        {
            StartCoroutine(WaitAndDestroyBall());
            canBeMerged = false;
        }
    }

    /// <summary>
    ///  Wait and destroy ball, giant scale and change color
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitAndDestroyBall()
    {
        Vector3 currentScale = transform.localScale;
        // Pulses between the current scale and 20% larger.
        Vector3 increasedScale = currentScale * 1.2f;

        float waitingTime = 3;
        float timePassed = 0;

        float pingPongT = 0;

        float t = 0;

        MeshRenderer rend = GetComponent<MeshRenderer>();


        Color normalColor = GetComponent<MeshRenderer>().material.color;

        while(timePassed < waitingTime)
        {
            timePassed += Time.deltaTime;
            yield return new WaitForEndOfFrame();

            // Increase scale/size
            pingPongT += Time.deltaTime * 3;
            // pingPongT grows by 3 per second, so t goes 0 to 1 to 0 every two thirds of a second.
            t = Mathf.PingPong(pingPongT, 1);
            transform.localScale = Vector3.Lerp(currentScale, increasedScale, t);

            // Update color..
            rend.material.color = Color.Lerp(normalColor, destroyColor, t / 2);
        }

        // Overflow above the maximum gathered during the wait; for example, a mergeAmount of 7
        // with a maximum of 5 gives 2.
        float bonusBallCount = mergeAmount - maxMergeAmount;

        if(myBallType != BallType.Black)
        {
            GameObject plusBallsText = Instantiate(plusBallsTextPrefab, transform.position, Quaternion.identity);
            // The shown total is the configured bonus plus the overflow; for example, a bonus of 3
            // with an overflow of 2 shows "+5 balls".
            float fullBonusBalls = BallCountManager.instance.bonusBallsOnMaxMerge + bonusBallCount;
            plusBallsText.GetComponentInChildren<TextMeshPro>().text = "+" + fullBonusBalls + " balls";
            Debug.Log("bonus " + bonusBallCount);
            // The overflow is truncated to int here and in the score, so any fractional part is
            // dropped.
            BallCountManager.instance.IncreaseBallCount(BallCountManager.instance.bonusBallsOnMaxMerge + (int)bonusBallCount);
            ScoreText tmpScoreText = FindObjectOfType<ScoreText>();
            if(tmpScoreText)
            {   tmpScoreText.IncreaseScore(5 + (int)bonusBallCount);   }
        }



        GameObject particle = Instantiate(mergeParticles, transform.position, Quaternion.identity);
        particle.transform.localScale *= mergeAmount / maxMergeAmount * 1.4f;

        if(myBallType == BallType.Black)
        {
            particle.GetComponent<AudioSource>().volume = .5f;
        }
        else
        {
            particle.GetComponent<AudioSource>().volume = .8f;
        }

        // The sound plays on the spawned particle object rather than on this ball, which is
        // destroyed right after.
        particle.GetComponent<AudioSource>().PlayOneShot(bubbleExplodeSound);

        Destroy(gameObject);
    }

    /// <summary>
    /// Ball exit invisible level wall
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other) {
        if(other.CompareTag("InvisibleWallTrigger"))
        {
            gameObject.layer = 9;
        }    
    }

    /// <summary>
    /// Adjust size without animation
    /// </summary>
    /// <param name="newMergeAmount"></param>
    public void AdjustSizeImmediately(float newMergeAmount)
    {
        // A grow animation still running would overwrite this size.
        StopAllCoroutines();
        // StopAllCoroutines above also ends a running WaitAndDestroyBall, not only a grow
        // animation.
        mergeAmount = newMergeAmount;

        Vector3 minScale = new Vector3(minSize, minSize, minSize);
        Vector3 maxScale = new Vector3(maxSize, maxSize, maxSize);

        // Amount maps linearly onto scale: with the defaults (sizes 0.5 to 2.5, maximum 5), an
        // amount of 2 gives 0.5 + 0.4 × 2 = 1.3. Lerp clamps t, so larger amounts stay at maxSize.
        float t = newMergeAmount / maxMergeAmount;

        transform.localScale = Vector3.Lerp(minScale, maxScale, t);
        // Puts the center at half the new scale, so a unit-sized mesh keeps its bottom at y = 0.
        transform.position = new Vector3(transform.position.x, transform.localScale.y / 2, transform.position.z);

        // Mass equals the merge amount.
        myBody.mass = mergeAmount;
    }


    /// <summary>
    /// Adjut size with an animation
    /// </summary>
    /// <param name="oldMergeAmount"></param>
    /// <param name="newMergeAmount"></param>
    public void AdjustSize(float oldMergeAmount, float newMergeAmount, float speed)
    {
        // Ends an earlier grow animation, so only the newest one sets the scale.
        StopAllCoroutines();
        // Within this class it is only called while canBeMerged is true, so stopping all
        // coroutines here does not cut short a destroy sequence.
        StartCoroutine(GoToNewMergeSize(oldMergeAmount, newMergeAmount, speed));
    }

    /// <summary>
    /// Each step sets mass to the already summed mergeAmount, not to the animated value.
    /// </summary>
    IEnumerator GoToNewMergeSize(float oldMergeAmount, float newMergeAmount, float speed)
    {
        Vector3 minScale = new Vector3(minSize, minSize, minSize);
        Vector3 maxScale = new Vector3(maxSize, maxSize, maxSize);

        // Advances 0.1 × speed per frame, and ends at the new amount's scale.
        while (oldMergeAmount < newMergeAmount)
        {
            float t = oldMergeAmount / maxMergeAmount;

            transform.localScale = Vector3.Lerp(minScale, maxScale, t);
            transform.position = new Vector3(transform.position.x, transform.localScale.y / 2, transform.position.z);

            oldMergeAmount += .1f * speed;
            yield return new WaitForEndOfFrame();

            // Clamps the last step so the loop cannot overshoot the target amount.
            if (oldMergeAmount > newMergeAmount)
            {
                oldMergeAmount = newMergeAmount;
            }

            myBody.mass = mergeAmount;
        }
        // Runs even if the loop never ran, so the target scale is set when the old amount already
        // equals the new one.
        transform.localScale = Vector3.Lerp(minScale, maxScale, newMergeAmount / maxMergeAmount);
        transform.position = new Vector3(transform.position.x, transform.localScale.y / 2, transform.position.z);
        
    }

    /// <summary>
    /// Apply normal or bouncy material
    /// </summary>
    /// <param name="setBouncy"></param>
    public void ApplyBouncyMaterial(bool setBouncy)
    {
        if(setBouncy)
        {
            GetComponent<Collider>().material = bouncyMaterial;
        }
        else
        {
            GetComponent<Collider>().material = notBouncyMaterial;
        }
    }

    
    /// <summary>
    /// Returns the whole velocity vector, not a unit direction; merges add it to the survivor's
    /// velocity.
    /// </summary>
    public Vector3 GetDirection()
    {
        return myBody.velocity;
    }
    
    /// <summary>
    /// Return ball speed
    /// </summary>
    /// <returns></returns>
    public float GetSpeed()
    {
        return myBody.velocity.magnitude;
    }

    /// <summary>
    /// Return ball type
    /// </summary>
    /// <returns></returns>
    public BallType GetBallType()
    {
        return myBallType;
    }
    
}
