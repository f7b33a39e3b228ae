/*
 * Round tests place balls with Ball and drive contacts through Engine.Contact to check firing,
 * aiming, merging, black balls, full-ball bursts, refills and the bonus collectible. Game.HoldFire
 * marks the shooting manager as already counting, so the automatic volley three seconds in adds no
 * balls; tests that need a shot call Shoot directly. Red and Blue are the first two entries of
 * ballPrefabs.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Places a ball from the prefab one unit up at (x, z) and sets its merge amount, which
    /// defaults to 1.
    /// </summary>
    static BallScript Ball(GameObject prefab, float x, float z, float amount = 1f)
    {
        var ball = Object.Instantiate(prefab, new Vector3(x, 1f, z), Quaternion.identity).GetComponent<BallScript>();
        ball.mergeAmount = amount;
        return ball;
    }

    static GameObject Red => BallCountManager.instance.ballPrefabs[0];
    static GameObject Blue => BallCountManager.instance.ballPrefabs[1];

    [Fact]
    public void CannonsFireAlongTheirAimAndAreRefilledFromTheSupply()
    {
        Game.Fresh();
        Game.Play(2);
        Engine.Run(0.2f);
        // Loose balls are those without a parent; after 0.2 s there are five of them, all within x
        // -8 to 8 and z -4 to 8, and every info label shows 6 in green.
        var loose = Object.FindObjectsOfType<BallScript>().Where(b => b.transform.parent == null).ToArray();
        Assert.Equal(5, loose.Length);
        Assert.All(loose, b => Assert.InRange(b.transform.position.x, -8f, 8f));
        Assert.All(loose, b => Assert.InRange(b.transform.position.z, -4f, 8f));
        foreach (var info in Object.FindObjectsOfType<BallInfoText>())
        {
            Assert.Equal("6", info.GetComponent<TextMeshPro>().text);
            Assert.Equal(Color.green, info.GetComponent<TextMeshPro>().color);
        }

        var arrow = GameObject.Find("TargetArrow0");
        Vector2 origin = Camera.main.WorldToScreenPoint(arrow.transform.position);
        // A press 100 pixels left of and below the arrow's screen point aims the cannon along the
        // normalized (1, 0, 1).
        Game.Get<ShootingControl>("ShootingControl0").OnPointerDown(new PointerEventData { position = origin + new Vector2(-100, -100) });
        Assert.Equal(new Vector3(1, 0, 1).normalized, Game.Get<ShootingScript>("Cannon0").shootingDirection);

        // Four seconds covers the volley that comes three seconds in: the supply falls from 6 to
        // 4, and the shot left of centre flies at speed 6 along the aim, on layer 10,
        // non-kinematic, without a parent and with the Bouncy material.
        Engine.Run(4f);
        Assert.Equal(4, BallCountManager.instance.ballsLeft);
        var shot = Object.FindObjectsOfType<Rigidbody>().Single(b => b.velocity.magnitude > 0 && b.transform.position.x < 0);
        Assert.Equal(new Vector3(1, 0, 1).normalized * 6f, shot.velocity);
        Assert.Equal(10, shot.gameObject.layer);
        Assert.False(shot.isKinematic);
        Assert.Null(shot.transform.parent);
        Assert.Equal("Bouncy", shot.GetComponent<Collider>().material.name);
    }

    [Fact]
    public void SameColoursMergeAtTheirMidpointAndOtherColoursDoNot()
    {
        Game.Fresh();
        Game.Play(1);
        Game.HoldFire();
        BallScript a = Ball(Red, 0, 0), b = Ball(Red, 2, 1), c = Ball(Blue, -2, 0);
        Engine.Run(1f);
        a.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        b.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);

        // On contact a is removed and b carries the sums: amount 2, velocity (0,0,1) + (0,0,2) =
        // (0,0,3), and the midpoint of (0,0) and (2,1), which is (1, 0.5). The merge scores 1
        // point and spawns particles, and a second later b has grown to a scale of 1.25–1.3.
        Engine.Contact(a.gameObject, b.gameObject);
        Engine.Step(1f / 60f);
        Assert.False(a);
        Assert.Equal(2f, b.mergeAmount);
        Assert.Equal(new Vector3(0, 0, 3), b.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1f, b.transform.position.x, 3);
        Assert.Equal(0.5f, b.transform.position.z, 3);
        Assert.Equal("1", Game.Text("ScoreText"));
        Assert.NotNull(GameObject.Find("MergeParticles(Clone)"));
        Engine.Run(1f);
        Assert.InRange(b.transform.localScale.x, 1.25f, 1.3f);

        // A red and a blue ball touching leave both balls and the amount unchanged.
        Engine.Contact(b.gameObject, c.gameObject);
        Engine.Step(1f / 60f);
        Assert.True(b && c);
        Assert.Equal(2f, b.mergeAmount);
    }

    [Fact]
    public void BlackBallTakesAnyColourAndBurstsWithoutBonus()
    {
        Game.Fresh();
        Game.Play(1);
        Game.HoldFire();
        var black = Ball(Game.Get<ShootingScript>("Cannon0").blackBallPrefab, 0, 0);
        var blue = Ball(Blue, 1, 1);
        Engine.Step(1f / 60f);
        int supply = BallCountManager.instance.ballsLeft;

        // The black ball takes in the blue one, can no longer merge, and is gone 3.1 s later
        // without changing the supply or the score.
        Engine.Contact(blue.gameObject, black.gameObject);
        Engine.Step(1f / 60f);
        Assert.False(blue);
        Assert.False(black.canBeMerged);
        Engine.Run(3.1f);
        Assert.False(black);
        Assert.Equal(supply, BallCountManager.instance.ballsLeft);
        Assert.Equal("0", Game.Text("ScoreText"));
    }

    [Fact]
    public void FullBallPulsesThenBurstsForBonusBallsAndScore()
    {
        Game.Fresh();
        Game.Play(1);
        Game.HoldFire();
        // a starts at 4, so merging it with b makes 5; a third red touching b in the next 2.9 s
        // neither removes b nor changes the supply.
        BallScript a = Ball(Red, 0, 0, 4), b = Ball(Red, 1, 1), late = Ball(Red, 2, 2);
        Engine.Step(1f / 60f);
        int supply = BallCountManager.instance.ballsLeft;

        Engine.Contact(a.gameObject, b.gameObject);
        Engine.Step(1f / 60f);
        Assert.False(a);
        Assert.Equal(5f, b.mergeAmount);
        Engine.Contact(late.gameObject, b.gameObject);
        Engine.Run(2.9f);
        Assert.True(b);
        Assert.Equal(supply, BallCountManager.instance.ballsLeft);

        // Between 2.9 and 3.1 s the full ball bursts: it adds 4 balls, brings the score to 6,
        // shows the +4 text and plays bubble_explode on the particles.
        Engine.Run(0.2f);
        Assert.False(b);
        Assert.Equal(supply + 4, BallCountManager.instance.ballsLeft);
        Assert.Equal("6", Game.Text("ScoreText"));
        Assert.Equal("+4 balls", GameObject.Find("PlusBallsText(Clone)").GetComponentInChildren<TextMeshPro>().text);
        Assert.Equal("bubble_explode", Game.Get<AudioSource>("MergeParticles(Clone)").lastPlayed.name);

        // With the score text destroyed, a second full ball still bursts, and the supply ends 7
        // above its level before the first burst.
        Object.Destroy(GameObject.Find("ScoreText"));
        BallScript c = Ball(Red, 3, 3, 4), d = Ball(Red, 4, 4);
        Engine.Step(1f / 60f);
        Engine.Contact(c.gameObject, d.gameObject);
        Engine.Run(3.2f);
        Assert.False(d);
        Assert.Equal(supply + 7, BallCountManager.instance.ballsLeft);
    }

    [Fact]
    public void RefillCostsOneBallARoundAndBlackBallsFollowTheirChance()
    {
        Game.Fresh();
        Game.Play(1);
        Game.HoldFire();
        var manager = BallCountManager.instance;
        var cannon = Game.Get<ShootingScript>("Cannon0");
        // One move and refill leaves the supply at 5 with no slot empty, and the starting black
        // chance is 5.
        cannon.MoveBallsToNextPosition();
        manager.FillUpBalls();
        Assert.Equal(5, manager.ballsLeft);
        Assert.False(cannon.AtLeastOneBallMissing());
        Assert.Equal(5f, manager.chanceForBlackBall);

        var score = Game.Get<ScoreText>("ScoreText");
        // Reaching allowBlackBallsScore exactly keeps black balls off; one point more turns them
        // on.
        score.IncreaseScore(manager.allowBlackBallsScore);
        Assert.False(manager.allowBlackBalls);
        score.IncreaseScore(1);
        Assert.True(manager.allowBlackBalls);

        // At a chance of 100, two shoot-and-refill rounds leave exactly one black ball and the
        // supply at 3, one ball spent per refill.
        manager.chanceForBlackBall = 100f;
        manager.maxChanceForBlackBall = 100f;
        for (int i = 0; i < 2; i++)
        {
            cannon.Shoot();
            cannon.MoveBallsToNextPosition();
            manager.FillUpBalls();
        }
        Engine.Run(0.6f);
        Assert.Single(Object.FindObjectsOfType<BallScript>(), b => b.GetBallType() == BallScript.BallType.Black);
        Assert.Equal(3, manager.ballsLeft);

        // Taking the last 3 balls keeps the chance at 40, and a refill from an empty supply leaves
        // a slot missing.
        manager.chanceForBlackBall = manager.maxChanceForBlackBall = 40f;
        manager.ReduceBallCount(3);
        Assert.Equal(40f, manager.chanceForBlackBall);
        cannon.Shoot();
        cannon.MoveBallsToNextPosition();
        manager.FillUpBalls();
        Assert.Equal(0, manager.ballsLeft);
        Assert.True(cannon.AtLeastOneBallMissing());
    }

    [Fact]
    public void AimStaysBetweenTheArrowsBounds()
    {
        Game.Fresh();
        Game.Play(1);
        var arrow = Game.Get<TargetArrow>("TargetArrow0");
        var cannon = Game.Get<ShootingScript>("Cannon0");
        // The expected directions are unit vectors at 160 and 20 degrees in the x–z plane.
        var at160 = new Vector3(System.MathF.Cos(160 * Mathf.Deg2Rad), 0, System.MathF.Sin(160 * Mathf.Deg2Rad));
        var at20 = new Vector3(System.MathF.Cos(20 * Mathf.Deg2Rad), 0, System.MathF.Sin(20 * Mathf.Deg2Rad));
        // Input 0 aims at 160 degrees, and inputs 190 and 100 both give 20 degrees.
        arrow.UpdateAngleWithInputAngle(0f);
        Assert.Equal(at160, cannon.shootingDirection);
        arrow.UpdateAngleWithInputAngle(190f);
        Assert.Equal(at20, cannon.shootingDirection);
        arrow.UpdateAngleWithInputAngle(100f);
        Assert.Equal(at20, cannon.shootingDirection);

        arrow.UpdateAngle(0f);
        Assert.Equal(at160, cannon.shootingDirection);
        // Pointing at a spot one unit along x and z aims the cannon along the arrow's own right
        // vector, with its y angle between minAngle and maxAngle.
        arrow.UpdateAngleVectorPoint(arrow.transform.position + new Vector3(1, 0, 1));
        Assert.Equal(arrow.transform.right, cannon.shootingDirection);
        Assert.InRange(arrow.transform.eulerAngles.y, arrow.minAngle, arrow.maxAngle);
    }

    [Fact]
    public void BonusCollectibleAppearsAwayFromBallsAndAddsABall()
    {
        Game.Fresh();
        Game.Play(1);
        Game.HoldFire();
        var manager = BallCountManager.instance;
        // With one round per collectible, a refill makes a collectible appear between 1.4 and 1.6
        // s, more than 1 plus half a ball's scale away from every ball.
        manager.roundsForBonusCollectible = 1;
        manager.FillUpBalls();
        Engine.Run(1.4f);
        Assert.Null(GameObject.Find("BonusBallCollectible(Clone)"));
        Engine.Run(0.2f);
        var collectible = GameObject.Find("BonusBallCollectible(Clone)");
        foreach (var ball in Object.FindObjectsOfType<BallScript>())
            Assert.True(Vector3.Distance(ball.transform.position, collectible.transform.position) > 1f + ball.transform.localScale.x / 2);

        var red = Ball(Red, 0, 0);
        Engine.Step(1f / 60f);
        int supply = manager.ballsLeft;
        // A ball touching the collectible removes it, adds one ball to the supply and shows +1
        // balls.
        Engine.Contact(red.gameObject, collectible);
        Engine.Step(1f / 60f);
        Assert.False(collectible);
        Assert.Equal(supply + 1, manager.ballsLeft);
        Assert.Equal("+1 balls", GameObject.Find("PlusBallsText(Clone)").GetComponentInChildren<TextMeshPro>().text);

        // A ball leaving the invisible wall is put on layer 9.
        Engine.Contact(red.gameObject, GameObject.Find("InvisibleWall"), leaving: true);
        Assert.Equal(9, red.gameObject.layer);
    }
}
