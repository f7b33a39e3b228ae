using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Singleton-style manager for the shared ball supply, the end-of-round countdown, bonus pickups
/// and the end screen; the last instance to wake becomes the static reference.
/// </summary>
public class BallCountManager : MonoBehaviour
{
    public static BallCountManager instance;

    public GameObject[] ballPrefabs;
    ShootingScript[] shootingScripts;

    public BallInfoText[] ballCountInfoTexts;

    [Space]
    public GameObject bonusBallCollectiblePrefab;
    public Vector3 minPos;
    public Vector3 maxPos;
    public LayerMask ballLayer;

    int roundsPlayed;

    public TextMeshProUGUI gameEndCountdownText;
    bool countdownActive;

    public float gameMaxMergeAmount = 5f;
    public int ballsLeft = 6;
    public int bonusBallsOnMaxMerge = 3;

    [Space]
    public bool allowBlackBalls = true;
    public int allowBlackBallsScore = 100;
    public float chanceForBlackBall = 5f;
    public float maxChanceForBlackBall = 40f;

    public int roundsForBonusCollectible = 8;

    float noBallsLeftCountdown = 10f;

    void Awake()
    {
        instance = this;
        shootingScripts = FindObjectsOfType<ShootingScript>();
        ballCountInfoTexts = FindObjectsOfType<BallInfoText>();
        SpawnInitialBalls();

        //for safety, if this isn't set in the inspector, try to find it by using "GameEndCountdown"-gameobject
        if (!gameEndCountdownText && GameObject.Find("GameEndCountdown"))
        {
            gameEndCountdownText = GameObject.Find("GameEndCountdown").GetComponent<TextMeshProUGUI>();
        }

        // Delayed so that each BallInfoText has run Start and cached its text mesh and animator
        // before SetText is called on it.
        Invoke("SetInfoTexts", 0.2f);
    }

    //spawn some balls so that the screen isn't empty on u start of the game
    void SpawnInitialBalls()
    {
        Vector3 randomPos = new Vector3(0, 0, 0);
        for (int i = 0; i < 5; i++)
        {
            //get random position inside the game borders, but slightly higher up from bottom, so that it wont be spawned inside a shooting line
            randomPos = new Vector3(UnityEngine.Random.Range(minPos.x, maxPos.x), 1f, UnityEngine.Random.Range(minPos.z, maxPos.z));

            GameObject spawnedBall = GameObject.Instantiate(ballPrefabs[UnityEngine.Random.Range(0, ballPrefabs.Length)], randomPos, Quaternion.identity);
            // Random.Range with int arguments excludes the upper bound, so this always yields 1.
            spawnedBall.GetComponent<BallScript>().mergeAmount = UnityEngine.Random.Range(1, 2);
        }
    }

    //spawn the bonus ball collectible, but only where no other balls are around
    void SpawnBonusBallCollectible()
    {
        StartCoroutine(WaitAndSpawnCollectible());
    }

    IEnumerator WaitAndSpawnCollectible()
    {
        yield return new WaitForSeconds(1.5f);

        bool tooClose = true;
        int tries = 0;

        //get random pos, but make sure it isnt too close to another ball
        Vector3 randomPos = new Vector3(0, 0, 0);
        // Capped at 15 tries; if every try lands near a ball, the collectible still spawns at the
        // last position tried.
        while (tooClose && tries < 15)
        {
            randomPos = new Vector3(UnityEngine.Random.Range(minPos.x, maxPos.x), 1f, UnityEngine.Random.Range(minPos.z, maxPos.z));

            Collider[] hits = Physics.OverlapSphere(randomPos, 1f, ballLayer);
            Debug.Log(hits.Length + " balls close");

            if (hits.Length == 0)
            {
                tooClose = false;
            }

            //just making sure this doesn't ever freeze ^^
            Debug.Log(tries);
            tries++;
        }

        GameObject spawnedCollectible = GameObject.Instantiate(bonusBallCollectiblePrefab, randomPos, Quaternion.identity);
    }

    //will set all in-game info texts to the ball count
    void SetInfoTexts()
    {
        //find all in-game ball info texts
        ballCountInfoTexts = FindObjectsOfType<BallInfoText>();
        for (int i = 0; i < ballCountInfoTexts.Length; i++)
        {
            ballCountInfoTexts[i].SetText(ballsLeft);
        }
    }

    /// <summary>
    /// The black-ball chance rises by 0.4 per ball used, capped at maxChanceForBlackBall; from 5 it
    /// takes about 88 reductions to reach 40.
    /// </summary>
    public void ReduceBallCount(int value)
    {
        ballsLeft -= value;
        SetInfoTexts();

        //make it a bit more likely that you receive a black ball, because throwing black balls is tricky for beginners
        if (allowBlackBalls)
        {
            chanceForBlackBall += 0.4f;
            chanceForBlackBall = Mathf.Min(chanceForBlackBall, maxChanceForBlackBall);
        }
    }

    public void IncreaseBallCount(int value)
    {
        ballsLeft += value;
        SetInfoTexts();
    }

    /// <summary>
    /// True as soon as any single launcher is completely empty, not only when all of them are.
    /// </summary>
    public bool CheckNoBallsLeft()
    {
        bool hasNoBallsLeft = false;

        //iterate through all shooting scripts, and see if balls are missing
        for (int i = 0; i < shootingScripts.Length; i++)
        {
            if (shootingScripts[i].NoBallsLeft())
            {
                hasNoBallsLeft = true;
            }
        }

        return hasNoBallsLeft;
    }

    public void StartCountdown()
    {
        StartCoroutine(PlayCountdownToEnd());
    }

    /// <summary>
    /// The countdown only runs while ballsLeft stays at or below zero; if balls are gained, the
    /// loop exits, the text clears and the timer resets to 10 for next time.
    /// </summary>
    IEnumerator PlayCountdownToEnd()
    {
        // Guard so repeated StartCountdown calls each cycle don't run parallel countdowns.
        if (!countdownActive)
        {
            countdownActive = true;

            while (ballsLeft <= 0 && noBallsLeftCountdown > 0)
            {
                yield return new WaitForEndOfFrame();

                // "F0" rounds, so 9.6 seconds left shows as 10.
                gameEndCountdownText.text = noBallsLeftCountdown.ToString("F0");

                //lower countdown
                noBallsLeftCountdown -= Time.deltaTime;
            }

            gameEndCountdownText.text = string.Empty;

            //if count is zero after countdown, end game
            if (ballsLeft <= 0)
            {
                EndGame();
            }
            else
            {
                //reset countdown
                noBallsLeftCountdown = 10f;
            }

            countdownActive = false;
        }
    }

    //will end the game
    public void EndGame()
    {
        //pause game
        Time.timeScale = 0;

        // The best score is read before SaveScore, so it shows the stored best from before this
        // round.
        GameObject.Find("FinalScoreText").GetComponent<TextMeshProUGUI>().text = "SCORE: " + FindObjectOfType<ScoreText>().score.ToString();
        GameObject.Find("HighscoreText").GetComponent<TextMeshProUGUI>().text = "BEST SCORE: " + GameModeManager.instance.LoadHighscore().ToString();

        //save the highscore
        FindObjectOfType<ScoreText>().SaveScore();

        //show the canvas that says game end
        GameObject.Find("EndScoreCanvas").GetComponent<PanelManager>().OpenPanel();

        if (ShowAdAfterGame.Instance) ShowAdAfterGame.Instance.TryToShowAdd();

        ReportLeaderboardScore();
    }

    /// <summary>
    /// Posts the score only to the leaderboard matching the current player-count mode; the callback
    /// result is ignored.
    /// </summary>
    void ReportLeaderboardScore()
    {
        int score = FindObjectOfType<ScoreText>().score;

        if (GameModeManager.instance.playerCountEnum == GameModeManager.PlayerCountEnum.OnePlayer)
            Social.ReportScore(score, GPGSIds.leaderboard_1player_score, (bool success) => {});

        if (GameModeManager.instance.playerCountEnum == GameModeManager.PlayerCountEnum.TwoPlayer)
            Social.ReportScore(score, GPGSIds.leaderboard_2player_score, (bool success) => {});

        if (GameModeManager.instance.playerCountEnum == GameModeManager.PlayerCountEnum.ThreePlayer)
            Social.ReportScore(score, GPGSIds.leaderboard_3player_score, (bool success) => {});

        if (GameModeManager.instance.playerCountEnum == GameModeManager.PlayerCountEnum.FourPlayer)
            Social.ReportScore(score, GPGSIds.leaderboard_4player_score, (bool success) => {});
    }

    //fills up all the shooting balls at the same time as much as possible
    public void FillUpBalls()
    {
        roundsPlayed++;

        //sometimes spawn a ball that will give you +3 other balls if you merge it
        if (roundsPlayed % roundsForBonusCollectible == 0)
        {
            SpawnBonusBallCollectible();
        }

        bool ballsAreMissing = false;

        //find all shooting scripts, and see if balls are missing
        shootingScripts = FindObjectsOfType<ShootingScript>();
        for (int i = 0; i < shootingScripts.Length; i++)
        {
            if (shootingScripts[i].AtLeastOneBallMissing())
            {
                ballsAreMissing = true;
            }
        }

        //do a gradual refilling, so that all columns keep the same amount of balls
        while (ballsAreMissing && ballsLeft > 0)
        {
            for (int i = 0; i < shootingScripts.Length; i++)
            {
                shootingScripts[i].FillUpOneBall();
            }

            ReduceBallCount(1);

            //check if ball is missing again
            ballsAreMissing = false;
            for (int i = 0; i < shootingScripts.Length; i++)
            {
                if (shootingScripts[i].AtLeastOneBallMissing())
                {
                    ballsAreMissing = true;
                }
            }
        }
    }
}
