/*
 * Runs the game tick. Three seconds after Start, a coroutine fires and advances every
 * ShootingScript, has BallCountManager refill them, and starts the end countdown when a station is
 * empty. It then waits maxCooldown seconds and repeats. isCounting blocks a second loop, and
 * clearing it ends the current one.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ShootingManager : MonoBehaviour
{
    ShootingScript[] shootingScripts;

    public float maxCooldown = 1f;
    float currentCooldown;

    public bool isCounting;

    void Start()
    {
        shootingScripts = FindObjectsOfType<ShootingScript>();

        currentCooldown = maxCooldown;

        Invoke("StartLoadingAndFiring", 3f);
    }

    //start loading and firing the guns after a while, so there is no immediate shooting from the start
    public void StartLoadingAndFiring()
    {
        if (!isCounting)
        {
            isCounting = true;
            StartCoroutine(KeepLoadingAndFiring());
        }
    }

    IEnumerator KeepLoadingAndFiring()
    {
        while (isCounting)
        {
            shootingScripts = FindObjectsOfType<ShootingScript>();

            //shoot and fill up all balls at the same time
            for (int i = 0; i < shootingScripts.Length; i++)
            {
                // Stations stop firing once ballsLeft is -2 or lower.
                if (BallCountManager.instance.ballsLeft > -2)
                {
                    shootingScripts[i].Shoot();
                    shootingScripts[i].MoveBallsToNextPosition();
                }
            }

            // Refilling comes after shooting so the slots freed by the shift are filled in the
            // same tick.
            BallCountManager.instance.FillUpBalls();

            if (BallCountManager.instance.CheckNoBallsLeft())
            {
                BallCountManager.instance.StartCountdown();
            }

            //wait
            while (isCounting && currentCooldown > 0)
            {
                // The cooldown uses scaled deltaTime, so a paused game holds the loop here.
                // Clearing isCounting ends both this wait and the outer loop.
                currentCooldown -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            currentCooldown = maxCooldown;
        }
    }
}
