using System;
using TubeRider;
using UnityEngine;

/// <summary>
/// Does the engine's part for the TubeRider scene: builds it from the project's own classes, as the
/// scene file would, then plays it through the stand-in engine.
/// </summary>
public static class Program
{
    public static GameEvent OnLanded, OnRestart, NextPlat;
    public static IntEvent ScoreEvent;
    public static ScoringSystem Scoring;
    public static PlatformPool Pool;
    public static GameObject PlayerObject;
    public static Gameplay Gameplay;

    public static void Main()
    {
        // A fixed seed makes UnityEngine.Random give the same sequence on each run, so the printed
        // positions and scores repeat.
        UnityEngine.Random.InitState(7);
        BuildScene();
        // The first Engine.Step sends Start to every behaviour before any Update. These two 0.1 s
        // frames therefore let the scene start before the first landing.
        Play(0.1f, 2);

        // The track is walked through the chain it holds, from the first platform on.
        var tilted = Pool[0];
        for (int i = 0; i < 6; i++)
        {
            // Pass 0 keeps Pool[0]. Each later pass takes the Platform on the object that the
            // previous platform's GetNextStart returns, so the landings follow the chain rather
            // than the pool's order.
            if (i > 0)
            {
                tilted = tilted.GetNextStart().GetComponent<Platform>();
            }
            Land(tilted);
        }

        // The platform landed on last runs its rotator: the input axis tilts it.
        float before = tilted.transform.rotation.z;
        Input.SetAxis("Horizontal", 1);
        Play(0.1f, 3);
        // Setting the axis back to 0 keeps later frames from tilting the platform further.
        Input.SetAxis("Horizontal", 0);
        // rotation is a Quaternion, so the printed value is its z component, not an angle in
        // degrees.
        Console.WriteLine("Tilted the landed platform at " + tilted.transform.position + ": rotation z "
            + before.ToString("F3") + " -> " + tilted.transform.rotation.z.ToString("F3"));

        // Read before the restart so the old value can be printed next to the values after it.
        int highScore = Scoring.HighScore.Value;
        // OnRestart is both the scoring system's ResetScoreEvent and Gameplay's OnRestartGame, so
        // this one raise reaches both.
        OnRestart.Raise();
        Play(0.1f, 2);
        Console.WriteLine("Restart: score " + Scoring.CurrentPoints.Value + " (was " + highScore + "), high score " + Scoring.HighScore.Value);
        Land(Pool[0]);
    }

    /// <summary>Builds the scene as its scene file would.</summary>
    public static void BuildScene()
    {
        // Engine.Load runs the setter before Awake and OnEnable, so each name and field set here
        // is already in place when those run.
        OnLanded = Engine.Load<GameEvent>(e => e.name = "OnLandedOnPlatform");
        OnRestart = Engine.Load<GameEvent>(e => e.name = "OnRestartGame");
        NextPlat = Engine.Load<GameEvent>(e => e.name = "NEXTPLAT");
        ScoreEvent = Engine.Load<IntEvent>(e => e.name = "ScoreEvent");
        Scoring = Engine.Load<ScoringSystem>(s =>
        {
            s.ScoreEvent = ScoreEvent;
            s.ResetScoreEvent = OnRestart;
            s.OnNewHighScore = Engine.Load<GameEvent>(e => e.name = "OnNewHighScore");
        });

        // The platform template, kept under an inactive holder as a prefab is.
        var prefabs = new GameObject("Prefabs");
        // While the holder is inactive, AddComponent on its children attaches the scripts but
        // sends no Awake, so the template can be filled in without starting.
        prefabs.SetActive(false);
        var template = Child(prefabs, "Platform", Vector3.zero);
        template.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 4);
        var platform = template.AddComponent<Platform>();
        platform.OnScore = ScoreEvent;
        platform.OnNextPLAT = NextPlat;
        platform.Points.Value = 10;
        platform.Rotator = template.AddComponent<RotateWithAxis>();
        platform.Rotator.Axis = new Vector3(0, 0, 1);
        platform.Rotator.Space = Space.Self;
        platform.Rotator.Sensitivity.Value = 90;
        platform.Rotator.MaxConstraint.Value = 30;
        platform.Rotator.AxisName.Value = "Horizontal";
        // The collider is 4 long on z and centred on the platform, so its far edge is at z = 2,
        // where Endpoint and EndpointVisual sit. EndpointU is one unit beyond that edge, at z = 3.
        platform.Endpoint = Child(template, "Endpoint", new Vector3(0, 0, 2)).transform;
        platform.EndpointU = Child(template, "EndpointU", new Vector3(0, 0, 3)).transform;
        platform.EndpointVisual = Child(template, "EndpointVisual", new Vector3(0, 0, 2)).transform;
        platform.LandingVFX = Child(prefabs, "LandingVFX", Vector3.zero);
        var onCollision = template.AddComponent<GameEventOnCollision>();
        // Matches the tag given to the player object below.
        onCollision.Filter.Value = "Player";
        onCollision.CollideEvent = OnLanded;

        Pool = Engine.Load<PlatformPool>(p =>
        {
            p.PrefabComponent = platform;
            p.InitialAmount = 4;
            p.MaxAmount = 6;
            p.ForceRecycle = true;
        });

        PlayerObject = new GameObject("Player") { tag = "Player" };
        PlayerObject.AddComponent<Player>();
        // Kinematic, so Engine.Step never moves the player by velocity and only Land places it.
        PlayerObject.AddComponent<Rigidbody>().isKinematic = true;
        PlayerObject.AddComponent<BoxCollider>();

        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3, -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<ResetPosition>().AffectPosition.Value = true;
        var follow = camera.AddComponent<FollowTarget>();
        follow.Target = PlayerObject.transform;
        follow.DefaultStart = new GameObject("LineStart").transform;
        follow.DefaultEnd = new GameObject("LineEnd").transform;
        follow.DefaultEnd.position = new Vector3(0, 0, 12);
        follow.Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        follow.TransitionLerp.Value = 0.5f;
        follow.PositionOffset = new Vector2(6, 3);
        follow.NEXTPLAT = NextPlat;

        // Activated last, so its Awake finds its fields set.
        var gameplayObject = new GameObject("Gameplay");
        gameplayObject.SetActive(false);
        Gameplay = gameplayObject.AddComponent<Gameplay>();
        Gameplay.Player = PlayerObject.GetComponent<Player>();
        Gameplay.OnLandedOnPlatform = OnLanded;
        Gameplay.OnRestartGame = OnRestart;
        Gameplay.rotCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Gameplay.platDistCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2));
        Gameplay.PlatformPool = Pool;
        Gameplay.RandomOffset.Value = 20;
        Gameplay.ProgressionMax.Value = 10;
        // The change from inactive to active goes through Engine.ActivationChanged, which sends
        // Awake and then OnEnable.
        gameplayObject.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // The parent is set first, so the localPosition that follows is taken relative to it.
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>The player lands on platform: the collision that the physics engine would send.</summary>
    public static void Land(Platform platform)
    {
        // The player is placed 0.2 above the platform's origin before the collision is sent, so
        // anything that reads its position during the collision finds it on this platform.
        PlayerObject.transform.position = platform.transform.position + Vector3.up * 0.2f;
        // SendMessage calls OnCollisionEnter on every MonoBehaviour of the platform. That includes
        // the GameEventOnCollision that BuildScene added with its Player filter.
        platform.SendMessage("OnCollisionEnter", new Collision(PlayerObject));
        // Three 0.1 s frames pass before the score is read, so reactions that run in Update,
        // Invoke or coroutines have had their turn.
        Play(0.1f, 3);
        Console.WriteLine("Landed on " + platform.transform.position + ": score " + Scoring.CurrentPoints.Value
            + ", high score " + Scoring.HighScore.Value + ", PROGRESSION " + Gameplay.PROGRESSION.Value.ToString("F2"));
    }

    public static void Play(float deltaTime, int frames)
    {
        // Each Engine.Step adds deltaTime to Time.time, so Play(0.1f, 3) advances the clock by 0.3
        // s.
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(deltaTime);
        }
    }
}
