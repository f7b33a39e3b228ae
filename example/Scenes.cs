// The game's scenes, built in code from the game's own classes with the values an inspector
// would hold: the loading scene, the main menu and one level per player count.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Levels = { "OnePlayer", "TwoPlayer", "ThreePlayer", "FourPlayer" };

    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("MainMenu", MainMenu);
        for (int i = 0; i < Levels.Length; i++)
        {
            int players = i + 1;
            Engine.RegisterScene(Levels[i], () => Level(players));
        }
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, 1f, z);
        return go;
    }

    static T Text<T>(string name, Transform parent = null, string text = "") where T : TMP_Text, new()
    {
        var label = Make(name, parent).AddComponent<T>();
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent = null)
    {
        var go = Make(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static GameObject Panel(string name, bool open = false)
    {
        var go = Make(name);
        go.AddComponent<Animator>();
        go.AddComponent<PanelManager>().isOpenOnStart = open;
        return go;
    }

    static void Camera(float size)
    {
        var go = Make("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 20, 0);
        go.transform.rotation = Quaternion.Euler(90, 0, 0);
        go.AddComponent<Camera>().orthographicSize = size;
        go.AddComponent<AdjustCameraSize>();
        var background = go.AddComponent<RandomizeBackgroundColor>();
        background.colors = new[] { new Color(0.16f, 0.22f, 0.35f), new Color(0.3f, 0.16f, 0.3f), new Color(0.14f, 0.3f, 0.24f) };
        background.applyColorToGameobjects = new GameObject[0];
    }

    static void Loading()
    {
        var go = Make("Loading");
        go.AddComponent<InitializeAds>();
        go.AddComponent<WaitAndLoadScene>().sceneToLoad = "MainMenu";
    }

    static void MainMenu()
    {
        Camera(10);
        Make("GameModeManager").AddComponent<GameModeManager>();
        // The menu resumes time as the level does: a round's end leaves Time.timeScale at 0.
        Make("PauseButton").AddComponent<PauseButton>();
        var ads = Make("AdmobAdManager").AddComponent<AdmobAdManager>();
        ads.bannerID = ads.bannerID_IOS = "banner-ad-unit";
        ads.interstitialID = ads.interstitialID_IOS = "interstitial-ad-unit";
        var startupAds = Make("StartupAds");
        startupAds.AddComponent<ShowInterstitialOnStartup>();
        startupAds.AddComponent<ShowAdBannerOnStart>();

        var players = Make("PlayerCount").AddComponent<PlayerCountManager>();
        players.textNames = new[] { "1 PLAYER", "2 PLAYERS", "3 PLAYERS", "4 PLAYERS" };
        players.levelNames = Levels;
        players.myTextMesh = Text<TextMeshProUGUI>("ModeText", players.transform);
        players.highscoreTextMesh = Text<TextMeshProUGUI>("BestScoreText", players.transform);
        players.increaseButton = Button("IncreaseButton", players.transform);
        players.lowerButton = Button("LowerButton", players.transform);
        players.playerCannons = Enumerable.Range(0, 4).Select(i => Make("PreviewCannon" + i, null, -6 + 4 * i, -8)).ToArray();
        players.playerControls = Enumerable.Range(0, 4).Select(i => Make("PreviewControl" + i, null, -6 + 4 * i, -9)).ToArray();
        Button("PlayButton");

        var on = new Sprite("sound_on");
        var off = new Sprite("sound_off");
        var sound = Button("SoundButton").gameObject.AddComponent<SoundOnOff>();
        sound.soundOnSprite = on;
        sound.soundOffSprite = off;
        var effects = Button("EffectsButton").gameObject.AddComponent<SoundOnOffMixer>();
        effects.soundOnSprite = on;
        effects.soundOffSprite = off;
        effects.myMixer = new AudioMixer { name = "MainMixer" };
        effects.playerPrefVariable = "EffectsOn";
        var music = Make("MusicPlayer");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>();

        var leaderboards = Button("LeaderboardsButton").gameObject.AddComponent<LeaderboardsGeneralButton>();
        leaderboards.leaderboardID = "";
        var storeText = Text<TextMeshProUGUI>("LeaderboardsText", leaderboards.transform).gameObject.AddComponent<UITextAndroidOrIOS>();
        storeText.androidText = "GOOGLE PLAY LEADERBOARDS";
        storeText.iOSText = "GAME CENTER LEADERBOARDS";
        var signIn = Button("SignInButton").gameObject.AddComponent<GooglePlaySignInButton>();
        signIn.infoText = Text<TextMeshProUGUI>("SignInInfoText", signIn.transform);
        signIn.failedLoginCanvas = Make("FailedLoginCanvas");
        signIn.failedLoginCanvas.SetActive(false);

        var removeAds = Button("RemoveAdsButton").gameObject;
        removeAds.AddComponent<RemoveAdsScript>();
        removeAds.AddComponent<DisableButtonIfAdsDisabled>();
        var restoreAds = Button("RestoreAdsButton").gameObject;
        restoreAds.AddComponent<RestoreAds>();
        restoreAds.AddComponent<DisableButtonIfNotIOS>();
        Button("RateButton").gameObject.AddComponent<ShowStoreWebsite>();
        Button("WebsiteButton").gameObject.AddComponent<OpenInternetURL>();
        Button("ExitButton").gameObject.AddComponent<ExitButton>();
        Make("WeekendBadge").AddComponent<EnableOnWeekend>();

        var info = Make("UpdateInfoPanel");
        info.AddComponent<Animator>();
        info.AddComponent<AnimationManager>();
        info.AddComponent<UpdateInfoPanel>();

        var fps = Make("FPSCounter");
        fps.AddComponent<FPSCounter>();
        Text<TextMeshProUGUI>("FPSText", fps.transform);
    }

    static GameObject Ball(string name, BallScript.BallType type, Color color, BallScript template)
    {
        var ball = Engine.Prefab(name);
        ball.tag = "Ball";
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshRenderer>().sharedMaterial = new Material(name) { color = color };
        var script = ball.AddComponent<BallScript>();
        script.myBallType = type;
        script.bouncyMaterial = template.bouncyMaterial;
        script.notBouncyMaterial = template.notBouncyMaterial;
        script.mergeParticles = template.mergeParticles;
        script.plusBallsTextPrefab = template.plusBallsTextPrefab;
        script.bubbleExplodeSound = template.bubbleExplodeSound;
        return ball;
    }

    static void Level(int players)
    {
        Camera(12);
        var wall = Make("InvisibleWall");
        wall.tag = "InvisibleWallTrigger";
        wall.layer = 2;
        wall.transform.localScale = new Vector3(18, 2, 26);
        wall.AddComponent<Collider>().isTrigger = true;

        var particles = Engine.Prefab("MergeParticles");
        particles.AddComponent<AudioSource>();
        particles.AddComponent<PitchVariation>();
        particles.AddComponent<WaitAndDestroy>().timeToWait = 2f;
        var plusText = Engine.Prefab("PlusBallsText");
        Engine.Prefab("Text").AddComponent<TextMeshPro>().transform.parent = plusText.transform;
        plusText.AddComponent<MoveInDirection>().direction = Vector3.forward;
        plusText.AddComponent<WaitAndDestroy>().timeToWait = 1.5f;
        var template = new BallScript
        {
            bouncyMaterial = new PhysicMaterial("Bouncy"),
            notBouncyMaterial = new PhysicMaterial("NotBouncy"),
            mergeParticles = particles,
            plusBallsTextPrefab = plusText,
            bubbleExplodeSound = new AudioClip("bubble_explode"),
        };
        var colours = new[]
        {
            Ball("RedBall", BallScript.BallType.Red, Color.red, template),
            Ball("BlueBall", BallScript.BallType.Blue, Color.blue, template),
            Ball("GreenBall", BallScript.BallType.Green, Color.green, template),
            Ball("PurpleBall", BallScript.BallType.Purple, Color.magenta, template),
        };
        var black = Ball("BlackBall", BallScript.BallType.Black, new Color(0, 0, 0), template);
        var collectible = Engine.Prefab("BonusBallCollectible");
        collectible.AddComponent<Collider>().isTrigger = true;
        collectible.AddComponent<SizePingPong>();
        var bonus = collectible.AddComponent<BonusBallCollectible>();
        bonus.additionalBallsTextPrefab = plusText;
        bonus.particleEffectPrefab = particles;

        for (int i = 0; i < players; i++)
        {
            float x = -8f + 16f / players * (i + 0.5f);
            var cannon = Make("Cannon" + i, null, x, -10);
            var shooter = cannon.AddComponent<ShootingScript>();
            shooter.ballPrefabs = colours;
            shooter.blackBallPrefab = black;
            shooter.loadedBallsPositions = Enumerable.Range(0, 4).Select(j => Make("Slot" + j, cannon.transform, x, -10 - 1.2f * j).transform).ToArray();
            var arrow = Make("TargetArrow" + i, cannon.transform, x, -10).AddComponent<TargetArrow>();
            arrow.myShootingScript = shooter;
            arrow.targetArrow = arrow.gameObject;
            arrow.minAngle = 20f;
            arrow.maxAngle = 160f;
            Make("ShootingControl" + i, null, x, -12).AddComponent<ShootingControl>().targetArrow = arrow;
            var info = Make("BallInfoText" + i, null, x, -15);
            info.AddComponent<TextMeshPro>();
            info.AddComponent<Animator>();
            info.AddComponent<BallInfoText>();
        }

        Make("ShootingManager").AddComponent<ShootingManager>();
        var countdown = Text<TextMeshProUGUI>("GameEndCountdown");
        var score = Text<TextMeshProUGUI>("ScoreText", null, "0").gameObject;
        score.AddComponent<Animator>();
        score.AddComponent<ScoreText>();
        var balls = Make("BallCountManager").AddComponent<BallCountManager>();
        balls.ballPrefabs = colours;
        balls.bonusBallCollectiblePrefab = collectible;
        balls.minPos = new Vector3(-8, 0, -4);
        balls.maxPos = new Vector3(8, 0, 8);
        balls.ballLayer = 1 << 0 | 1 << 9 | 1 << 10;
        balls.gameEndCountdownText = countdown;
        balls.allowBlackBalls = false;

        var scorePanel = Panel("ScorePanel", true);
        var end = Panel("EndScoreCanvas");
        Text<TextMeshProUGUI>("FinalScoreText", end.transform);
        Text<TextMeshProUGUI>("HighscoreText", end.transform);
        var canvas = Make("CanvasManager").AddComponent<CanvasManager>();
        canvas.scorePanel = scorePanel.GetComponent<PanelManager>();
        canvas.endPanel = end.GetComponent<PanelManager>();

        Make("ShowAdAfterGame").AddComponent<ShowAdAfterGame>();
        Make("ShowAdOnStart").AddComponent<ShowAdOnStart>();
        Make("HideBanner").AddComponent<HideAdmobBannerOnStart>();
        Button("PauseButton").gameObject.AddComponent<PauseButton>();
        Button("RestartButton").gameObject.AddComponent<RestartLevel>();
        Button("MenuButton").gameObject.AddComponent<LoadLevel>();

        var extraLife = Panel("ExtraLifePanel");
        var timer = Button("ExtraLifeButton", extraLife.transform).gameObject.AddComponent<ExtraLifeForVideoButton>();
        timer.timerTextMesh = Text<TextMeshProUGUI>("TimerText", timer.transform);
        timer.timerIndicatorImage = Make("TimerRing", timer.transform).AddComponent<Image>();
        timer.panelAnimator = extraLife.GetComponent<Animator>();
        timer.levelToLoadOnTimerEnd = "MainMenu";
        Panel("ReplayPanel");
        Panel("BlackPanel");

        var hint = Make("FingerHint");
        hint.AddComponent<Animator>();
        hint.AddComponent<FingerHint>().play180DegreeAnim = players > 2;
        hint.AddComponent<WaitAndDisableAnimator>();
    }
}
