/*
 * Load empties the engine and creates every object in a fixed order. It then adds components,
 * fills their cross-references and hides the objects that start hidden, and only then calls
 * Engine.Load, so each Awake and OnEnable sees finished wiring. Creation order is also the order
 * in which the engine visits objects and their scripts. The host and the tests reach objects by
 * name through Find.
 */
using UnityEngine;

// Stands in for the scene that Unity would load: builds its objects in code and wires the
// scripts as the inspector would.
public static class Scene
{
    /// <summary>
    /// Searches every object the engine holds, hidden ones included, and gives the first match or
    /// null.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);

    /// <summary>
    /// Engine.Reset comes first, so loading again, as the tests do, starts from an empty list and
    /// frame 0 instead of adding a second copy of everything.
    /// </summary>
    public static void Load()
    {
        Engine.Reset();
        var mainCamera = Make("MainCamera", 0, 0);
        mainCamera.transform.position = new Vector3(0, 0, -10);
        var container = Make("FiammellaContainer", 0, 0);
        var fiammella = Make("Fiammella", 0, 0, container);
        var light = Make("Light", 0, 0);
        var controller = Make("GameController", 0, 0);
        var gates = new[] { Make("gate1", 0, 0), Make("gate2", 0, 0), Make("gate3", 0, 0) };
        var gameOverAnimation = Make("GameOverAnimation", 0, 0);
        var gameOverCanvas = Make("GameOverCanvas", 0, 0);
        var trees = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            string tree = "eviltree_" + (i + 1);
            // Trees sit at x 15, 40 and 65. Their fire and tree children sit at local (0, 0), so
            // they share the tree's world spot.
            trees[i] = Make(tree, 15 + 25 * i, 0);
            Make(tree + "_fire", 0, 0, trees[i]).AddComponent<ParticleSystem>();
            var burning = Make(tree + "_tree", 0, 0, trees[i]);
            burning.AddComponent<Animation>();
            burning.AddComponent<EvilTreeDisable>();
            // Each tree also gets a separate radius-9 trigger at its x. Together with the flame's
            // 0.5, contact needs a distance under 9.5, so the first trigger is reached once the
            // flame passes x 5.5.
            Circle(Make(tree + "_trigger", 15 + 25 * i, 0), 9, true).AddComponent<TriggerEviltree>();
        }
        var bonfire = Make("Bonfire", 90, 0);
        var unlit = Make("BonfireUnlit", 0, 0, bonfire);
        var lit = Make("BonfireLit", 0, 0, bonfire);
        // The hazard's solid radius-1 circle at y -5 meets the flame only below y -3.5 straight
        // above it, because 1 + 0.5 = 1.5.
        var hazard = Make("Hazard", 0, -5);
        var menu = Make("Menu", 0, 0);
        var buttons = new[] { Make("Play", 0, 0), Make("Volume", 0, 0), Make("Quit", 0, 0) };
        var selector = Make("Selector", 0, 0);
        var hud = Make("HUD", 0, 0);
        var audioManager = Make("AudioManager", 0, 0);

        // Kept out of the scene, as a prefab is.
        var trail = new GameObject("Trail");
        trail.AddComponent<SpriteRenderer>();
        // The GameObject constructor adds each new object to Engine.Objects, so this Remove keeps
        // the trail from running or being found. Instantiate can still copy its SpriteRenderer
        // into Trail(Clone) objects, which do join the scene.
        Engine.Objects.Remove(trail);

        mainCamera.AddComponent<Camera>().orthographicSize = 5;
        var follow = mainCamera.AddComponent<ControlCamera>();
        follow.Target = fiammella;
        follow.Offset = new Vector3(0, 0, -10);
        var zoom = mainCamera.AddComponent<ZoomCamera>();
        (zoom.Checkpoint1, zoom.Checkpoint2, zoom.Checkpoint3) = (trees[0], trees[1], trees[2]);
        (zoom.target, zoom.fiammella, zoom.Bonfire) = (trees[0], fiammella, bonfire);
        mainCamera.AddComponent<CameraShake>();
        mainCamera.AddComponent<CameraMenuAnimation>().fiammellaContainer = container;
        foreach (var clip in new[] { "PlaneCrash", "home runners_soundtrack COMPLETA", "home runners_gameover" })
        {
            // One AudioSource per clip, in this order. Lookups elsewhere go by clip name.
            mainCamera.AddComponent<AudioSource>().clip = new AudioClip(clip);
        }

        container.AddComponent<ParticleSystem>();
        fiammella.AddComponent<SpriteRenderer>();
        var fiammellaAnimator = fiammella.AddComponent<Animator>();
        fiammella.AddComponent<Rigidbody2D>();
        // Only the flame gets a Rigidbody2D, and the engine reports contact only when one side has
        // one. Every contact in this scene therefore involves the flame.
        Circle(fiammella, 0.5f, false).AddComponent<Movements>();
        var logic = fiammella.AddComponent<FiammellaLogic>();
        var gameOverAnimator = gameOverCanvas.AddComponent<Animator>();
        var menuHandler = menu.AddComponent<MenuHandler>();
        (logic.Trail, logic.GameOver, logic.mh) = (trail, gameOverAnimator, menuHandler);

        light.AddComponent<FollowFiammella>().Fiammella = fiammella;

        var gameController = controller.AddComponent<GameController>();
        (gameController.gate1, gameController.gate2, gameController.gate3) = (gates[0], gates[1], gates[2]);
        (gameController.canvasGameOver, gameController.fiammella) = (gameOverCanvas, logic);
        gameController.GameOverAnimation = gameOverAnimation.AddComponent<GameManagerAnimation>();
        gameController.GameOverAnimation.GameOver = gameOverAnimator;
        // Objects hidden before Engine.Load miss its Awake and OnEnable pass. Their scripts wake
        // in the first Step after they are shown.
        gates[1].SetActive(false);
        gates[2].SetActive(false);
        gameOverCanvas.SetActive(false);

        foreach (var tree in trees)
        {
            Circle(tree, 1.5f, true).AddComponent<EvilTreeManager>().fiammella = logic;
        }

        // With radius 1 against the flame's 0.5, the flame touches the bonfire at x 90 once it
        // passes x 88.5 on the y 0 line.
        var ending = Circle(bonfire, 1, true).AddComponent<onBonfireEnter>();
        (ending.bonfire, ending.animationGO, ending.fiammella) = (unlit, lit, fiammella);
        lit.SetActive(false);

        Circle(hazard, 1, false).AddComponent<DeathOnCollision>().FiammettaAnimator = fiammellaAnimator;

        (menuHandler.Camera, menuHandler.Menu) = (mainCamera, menu.AddComponent<Animator>());
        (menuHandler.Play, menuHandler.Volume, menuHandler.Quit) = (buttons[0], buttons[1], buttons[2]);
        menu.AddComponent<DeactivateSelector>().selector = selector;
        buttons[1].AddComponent<Volume>();
        foreach (var button in buttons)
        {
            button.SetActive(false);
        }

        hud.AddComponent<HUDTimer>();
        audioManager.AddComponent<AudioManager>().Camera = mainCamera;

        Engine.Load();
    }

    /// <summary>
    /// The parent is set before the local position, so x and y count from the parent. For example,
    /// eviltree_2_fire at local (0, 0) lands at world x 40.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static GameObject Circle(GameObject obj, float radius, bool isTrigger)
    {
        var collider = obj.AddComponent<CircleCollider2D>();
        (collider.radius, collider.isTrigger) = (radius, isTrigger);
        return obj;
    }
}
