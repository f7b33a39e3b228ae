using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootingScript : MonoBehaviour
{
    public GameObject[] ballPrefabs;
    public GameObject blackBallPrefab;
    GameObject[] loadedBalls;
    public Transform[] loadedBallsPositions;
    GameObject ballToShoot;

    [HideInInspector]
    public Vector3 shootingDirection;

    public float shootingSpeed = 300f;

    public bool isVertical = true;

    bool lastBallWasBlack = false;

    void Start()
    {
        InitialLoading();
    }

    /// <summary>
    /// Slot 0 is the barrel and starts empty, so the first volley fires nothing and just advances
    /// the queue.
    /// </summary>
    public void InitialLoading()
    {
        int randomBall = 0;

        loadedBalls = new GameObject[loadedBallsPositions.Length];

        for (int i = 1; i < loadedBallsPositions.Length; i++)
        {
            //load ball n+1, so that we dont need to wait
            randomBall = Random.Range(0, ballPrefabs.Length);
            loadedBalls[i] = GameObject.Instantiate(ballPrefabs[randomBall], loadedBallsPositions[i].position, Quaternion.identity);
            loadedBalls[i].GetComponent<BallScript>().ApplyBouncyMaterial(false);

            loadedBalls[i].GetComponent<Rigidbody>().isKinematic = true;
            loadedBalls[i].transform.parent = transform;
        }
    }

    //we move the balls manually so that we can see clearly what the next position will be
    public void MoveBallsToNextPosition()
    {
        for (int i = 1; i < loadedBallsPositions.Length; i++)
        {
            if (loadedBalls[i])
            {
                loadedBalls[i].GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
                // (i - 1) / 2 is integer division, so delays come out 0, 0, 1, 1, 2… seconds by
                // slot.
                StartCoroutine(MoveBallInCurve(loadedBalls[i], loadedBalls[i].transform.position, loadedBallsPositions[i - 1].position, (i - 1) / 2));
                loadedBalls[i - 1] = loadedBalls[i];
                loadedBalls[i] = null;
            }
        }
    }

    IEnumerator MoveBallInCurve(GameObject ball, Vector3 oldPos, Vector3 newPos, float initialWaitingTime)
    {
        ball.GetComponent<Collider>().enabled = false;
        ball.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(initialWaitingTime);

        float t = 0f;
        // t grows at twice deltaTime, so the move takes about half a second; the sine adds a
        // vertical hop, and the ball is set down on its slot at the end.
        while (t < 1f)
        {
            t += Time.deltaTime * 2f;

            Vector3 pos = Vector3.Lerp(oldPos, newPos, t);
            pos.y += Mathf.Sin(t * 3f);

            ball.transform.position = pos;
            yield return new WaitForEndOfFrame();
        }
        ball.transform.position = newPos;

        // The rigidbody stays kinematic; only the collider is turned back on.
        ball.GetComponent<Collider>().enabled = true;
    }

    public void FillUpOneBall()
    {
        SpawnNewBall();
    }

    public bool NoBallsLeft()
    {
        for (int i = 0; i < loadedBalls.Length; i++)
        {
            if (loadedBalls[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Skips slot 0, since the barrel is emptied by firing, not by refilling.
    /// </summary>
    public bool AtLeastOneBallMissing()
    {
        for (int i = 1; i < loadedBalls.Length; i++)
        {
            //if one of the balls is not there (null), return true
            if (!loadedBalls[i])
            {
                return true;
            }
        }

        return false;
    }

    public int GetMissingBallCount()
    {
        int missingCount = 0;

        for (int i = 0; i < loadedBalls.Length; i++)
        {
            if (!loadedBalls[i])
            {
                missingCount++;
            }
        }

        return missingCount;
    }

    IEnumerator DisableBallWaitAndEnableAgain(GameObject ball)
    {
        ball.SetActive(false);

        yield return new WaitForSeconds(loadedBallsPositions.Length / 7f);

        ball.SetActive(true);
    }

    /// <summary>
    /// Fills the lowest empty slot from 1 upward; does nothing when all are full.
    /// </summary>
    public void SpawnNewBall()
    {
        //find the first ball that's missing, so that we can fill it up with a new ball
        int firstMissingBallIndex = 1;
        bool found = false;
        while (!found && firstMissingBallIndex < loadedBalls.Length)
        {
            if (!loadedBalls[firstMissingBallIndex])
            {
                found = true;
            }
            else
            {
                firstMissingBallIndex++;
            }
        }

        if (found)
        {
            //choose random ball to spawn
            //chance for black ball, but not two in a row
            if (Random.Range(0, 100) < BallCountManager.instance.chanceForBlackBall && BallCountManager.instance.allowBlackBalls && !lastBallWasBlack)
            {
                loadedBalls[firstMissingBallIndex] = GameObject.Instantiate(blackBallPrefab, loadedBallsPositions[firstMissingBallIndex].position, Quaternion.identity);
                lastBallWasBlack = true;
            }
            else
            {
                int randomBall = Random.Range(0, ballPrefabs.Length);
                lastBallWasBlack = false;
                loadedBalls[firstMissingBallIndex] = GameObject.Instantiate(ballPrefabs[randomBall], loadedBallsPositions[firstMissingBallIndex].position, Quaternion.identity);
            }

            loadedBalls[firstMissingBallIndex].GetComponent<BallScript>().ApplyBouncyMaterial(false);

            loadedBalls[firstMissingBallIndex].transform.parent = transform;

            //the balls fall from above into the shooting stations, giving it a "falling into place" feel to it, which is pretty cool i think
            StartCoroutine(DisableBallWaitAndEnableAgain(loadedBalls[firstMissingBallIndex]));
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(transform.position, transform.position + shootingDirection);
    }

    //will shoot the balll that is in the barrel, then reload all remaining ones and by that add a new ball in the back
    public void Shoot()
    {
        // Skips the shot when the barrel is empty.
        if (loadedBalls[0] != null)
        {
            //shoot the first ball
            loadedBalls[0].transform.parent = null;

            StartCoroutine(ShootBall(loadedBalls[0]));

            loadedBalls[0] = null;
        }
    }

    IEnumerator ShootBall(GameObject ball)
    {
        //put the now shot ball in the Wall Layer, so it can only hit walls
        ball.layer = 10;

        ball.GetComponent<Rigidbody>().isKinematic = false;

        // Force is applied once; its size scales with the direction vector's length, since that
        // isn't normalised here.
        ball.GetComponent<Rigidbody>().AddForce(shootingDirection * shootingSpeed);
        ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;

        ball.GetComponent<BallScript>().ApplyBouncyMaterial(true);

        yield return null;
    }

    public void SetAngle(Vector3 dir)
    {
        shootingDirection = dir;
    }
}
