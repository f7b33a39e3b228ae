/*
 * Effect tests build small objects by hand beside a freshly started game and check camera fitting,
 * background colours, movement and size scripts, the sprite outline, the frame-time counter and
 * the benchmark spawner by reading their state after set engine steps. Objects made with Make
 * start inactive, so their fields are already set when SetActive(true) lets their components run.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Returns an inactive object, so a test can add components and set fields before activation,
    /// which is when Unity first calls a component's Awake and OnEnable.
    /// </summary>
    static GameObject Make(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void CameraFitsTheWidthAndTakesABackgroundColour()
    {
        Game.Fresh();
        var camera = Camera.main;
        // The main camera is expected to show 20 units across: 20 divided by the aspect 1080/1920
        // (0.5625) gives a height of 35.56, half of which is 17.778.
        Assert.Equal(20f / (1080f / 1920f) / 2f, camera.orthographicSize, 3);
        Assert.Contains(camera.backgroundColor, camera.GetComponent<RandomizeBackgroundColor>().colors);

        var wide = Make("Wide");
        var tall = wide.AddComponent<Camera>();
        tall.orthographicSize = 30f;
        wide.AddComponent<AdjustCameraSize>();
        var floor = new GameObject("Floor").AddComponent<MeshRenderer>();
        var colours = wide.AddComponent<RandomizeBackgroundColor>();
        colours.colors = new[] { Color.green };
        colours.applyColorToGameobjects = new[] { floor.gameObject };
        wide.SetActive(true);
        Engine.Step(1f / 60f);
        // The extra camera keeps its size of 30, while the colour script sets both its background
        // and the floor renderer's material to the single listed colour.
        Assert.Equal(30f, tall.orthographicSize);
        Assert.Equal(Color.green, tall.backgroundColor);
        Assert.Equal(Color.green, floor.material.color);
    }

    [Fact]
    public void MotionAndSizeEffectsMoveAsTheirScriptsSay()
    {
        Game.Fresh();
        var target = new GameObject("Target");
        target.tag = "Player";
        target.transform.position = new Vector3(10, 0, 0);

        var follower = new GameObject("Follower").AddComponent<FollowObject>();
        var mover = new GameObject("Mover").AddComponent<MoveInDirection>();
        mover.direction = Vector3.right;
        mover.speed = 1f;
        mover.AddTemporarySpeedBoost(4f);
        var seeker = Make("Seeker").AddComponent<MoveToTarget>();
        seeker.target = target.transform;
        seeker.speed = 2f;
        seeker.gameObject.SetActive(true);
        var platform = Make("Platform").AddComponent<MovingPlatform>();
        platform.randomizeStartOffset = false;
        platform.gameObject.SetActive(true);
        var orbiter = Make("Orbiter").AddComponent<OrbitAroundObject>();
        orbiter.objectToOrbit = target.transform;
        orbiter.speed = 90f;
        orbiter.transform.position = new Vector3(12, 0, 0);
        orbiter.gameObject.SetActive(true);
        var spinner = new GameObject("Spinner").AddComponent<RotateAround>();
        spinner.direction = new Vector3(0, 0, 1);
        var keeper = new GameObject("Keeper").AddComponent<KeepInitialRotation>();
        var pulse = new GameObject("Pulse").AddComponent<SizePingPong>();
        var body = new GameObject("Body").AddComponent<Rigidbody2D>();
        body.velocity = new Vector2(30, 40);
        body.gameObject.AddComponent<LimitVelocity>();
        var once = new GameObject("Once");
        once.AddComponent<RandomStartRotation>();
        once.AddComponent<RandomStartTranslation>();
        once.AddComponent<WaitAndDestroy>().timeToWait = 0.5f;
        var stays = new GameObject("Stays").AddComponent<RandomDisableOnStart>();
        // Chances of 100 and -1 are the two extremes, so whether each object stays does not depend
        // on the random roll.
        stays.chanceToStay = 100f;
        var goes = new GameObject("Goes").AddComponent<RandomDisableOnStart>();
        goes.chanceToStay = -1f;

        // Two half-second steps make one second in all; the keeper is turned 45 degrees between
        // them, so the second step has to undo that turn.
        Engine.Step(0.5f);
        keeper.transform.Rotate(0, 0, 45);
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(14, 4, 0), follower.transform.position);
        // By now the mover's boost has fallen from 4 to 2, and the seeker at speed 2 has covered 2
        // units in one second toward the target at x = 10.
        Assert.Equal(2.5f + 2f, mover.transform.position.x, 3);
        Assert.Equal(2f, mover.temporarySpeedBoost, 3);
        Assert.Equal(2f, seeker.transform.position.x, 3);
        Assert.Equal(Time.time * 4f, platform.transform.position.y, 3);
        // The orbiter starts 2 units right of the target and turns at 90 degrees per second, so
        // one second takes it a quarter turn to (10, 2, 0) while its own rotation stays at
        // identity.
        Assert.Equal(new Vector3(10, 2, 0), orbiter.transform.position);
        Assert.Equal(Quaternion.identity.eulerAngles, orbiter.transform.eulerAngles);
        Assert.Equal(10f, spinner.transform.eulerAngles.z, 3);
        Assert.Equal(0f, keeper.transform.eulerAngles.z, 3);
        Assert.Equal(1.1f, pulse.transform.localScale.x, 3);
        // A velocity of (30, 40) has magnitude 50, which the limiter is expected to bring down to
        // 5.
        Assert.Equal(5f, body.velocity.magnitude, 3);
        // Unity objects compare false once destroyed, so this checks that the half-second
        // WaitAndDestroy has removed the object.
        Assert.False(once);
        Assert.True(stays.gameObject.activeSelf);
        Assert.False(goes.gameObject.activeSelf);
    }

    [Fact]
    public void OutlineIsWrittenWhileEnabledAndClearedWhenDisabled()
    {
        Game.Fresh();
        var sprite = Make("Sprite");
        var renderer = sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<SpriteOutline>().color = Color.red;
        sprite.SetActive(true);
        var block = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(block);
        // Enabling the outline writes the flag 1 and the chosen colour into the renderer's
        // property block; disabling the component sets the flag back to 0.
        Assert.Equal(1f, block.GetFloat("_Outline"));
        Assert.Equal(Color.red, block.GetColor("_OutlineColor"));

        sprite.GetComponent<SpriteOutline>().enabled = false;
        renderer.GetPropertyBlock(block);
        Assert.Equal(0f, block.GetFloat("_Outline"));
    }

    [Fact]
    public void FpsCounterShowsFrameTimeAndStaysAlone()
    {
        Game.Fresh();
        Engine.Run(2f);
        // After two seconds the counter shows 16.7 ms, which is 1000 / 60, with the fps in
        // brackets; loading the level must not add a second counter.
        Assert.Equal("0016.7 ms (60 fps)", Game.Text("FPSText"));
        Game.Play(1);
        Assert.Single(Object.FindObjectsOfType<FPSCounter>());
    }

    [Fact]
    public void BenchmarkSpawnsItsLabels()
    {
        Game.Fresh();
        // The default spawn type fills the scene with TextMeshPro labels reading @; spawn type 1
        // makes legacy TextMesh labels whose material takes the name of the given font.
        var bench = Make("Bench").AddComponent<TMPro.Examples.Benchmark03>();
        bench.NumberOfNPC = 3;
        bench.gameObject.SetActive(true);
        var legacy = Make("Legacy").AddComponent<TMPro.Examples.Benchmark03>();
        legacy.SpawnType = 1;
        legacy.NumberOfNPC = 2;
        legacy.TheFont = new Font("Arial");
        legacy.gameObject.SetActive(true);
        Engine.Step(1f / 60f);

        Assert.Equal(3, Object.FindObjectsOfType<TextMeshPro>().Count(t => t.text == "@"));
        var meshes = Object.FindObjectsOfType<TextMesh>();
        Assert.Equal(2, meshes.Length);
        Assert.All(meshes, m => Assert.Equal("Arial", m.GetComponent<Renderer>().sharedMaterial.name));
    }
}
