/*
 * Plays the host's part that Unity and its editor play: registers the game's scenes in build order
 * and builds each from the game's classes, with the wiring that an inspector and an animator
 * controller would give, then runs frames from typed input. No game logic lives here; blank
 * objects stand for art and sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>
    /// The masks built from this below, 1 &lt;&lt; 6 = 64, limit PlayerController's jumpableGround
    /// and GrapplingGun's grappableLayers to this one layer. The ground, the walls, the moving
    /// platform and the bull walls carry it.
    /// </summary>
    public const int GroundLayer = 6;

    /// <summary>
    /// "grapple" is absent because it takes two coordinates and Run reads it itself; any other word
    /// not found here throws KeyNotFoundException there, which prints the usage.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["jump"] = KeyCode.Space,
        ["attack"] = KeyCode.Mouse0, ["pound"] = KeyCode.DownArrow, ["escape"] = KeyCode.Escape
    };

    public static void Load(int buildIndex)
    {
        // Scenes are added only while none are registered, so a later Load doesn't add them a
        // second time.
        if (SceneManager.sceneCountInBuildSettings == 0)
        {
            SceneManager.AddScene("Start Menu", StartMenuScene);
            SceneManager.AddScene("Level 1", LevelScene);
            SceneManager.AddScene("End Menu", EndMenuScene);
        }
        // Clears a pause carried over from the last scene: at timeScale 0, Engine.Frame gives a
        // deltaTime of 0 and skips FixedUpdate and physics.
        Time.timeScale = 1;
        Input.held.Clear();
        Engine.Load(buildIndex);
    }

    // "FRAMES KEYS..." holds the keys for that many frames; "click BUTTON" clicks a shown button.
    public static void Run(string line)
    {
        // Runs of spaces give no empty words. An empty line leaves no words, so
        // int.Parse(words[0]) throws IndexOutOfRangeException and the usage is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each line names every key held for its frames. A key named on two lines in a row was
        // among the last frame's keys, so GetKeyDown stays false for it on the second line.
        Input.held.Clear();
        if (words.Length > 1 && words[0] == "click")
        {
            // The rest of the line, rejoined with single spaces, is the button's name, so "click
            // Main Menu" finds "Main Menu". Only active objects are searched, in Engine's object
            // order.
            Button button = Engine.Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == string.Join(" ", words.Skip(1)));
            button?.onClick.Invoke();
            // One frame runs whether or not a button matched, and a scene load asked for by the
            // click happens at the end of it, where Engine.Frame calls SceneManager.LoadPending.
            Engine.Frame();
            return;
        }
        try
        {
            for (int i = 1; i < words.Length; i++)
            {
                if (words[i] == "grapple")
                {
                    Input.held.Add(KeyCode.Mouse1);
                    // A missing coordinate throws IndexOutOfRangeException and a non-number throws
                    // FormatException. ScreenToWorldPoint adds the camera's position, so with the
                    // camera at (0, 0), "grapple 5 -0.5" points at (5, -0.5), inside the ground.
                    Input.mousePosition = new Vector3(float.Parse(words[++i]), float.Parse(words[++i]), 0);
                }
                else
                {
                    // Every key is read before any frame runs, so one unknown word cancels the
                    // whole line.
                    Input.held.Add(keys[words[i]]);
                }
            }
            // A frame lasts 0.02 s at timeScale 1, so "50 right" holds right for one second; a
            // count of 0 or less runs no frames.
            for (int frame = int.Parse(words[0]); frame > 0; frame--)
                Engine.Frame();
        }
        catch (Exception e) when (e is FormatException || e is KeyNotFoundException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("input: FRAMES [left|right|jump|attack|pound|escape|grapple X Y]... or click BUTTON");
        }
    }

    public static string Status()
    {
        string status = SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (paused)" : "");
        // Only an active object tagged Player is found, so the menus show the scene name alone.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            status += $" | player {(Vector2)player.transform.position} health {player.GetComponent<Damageable>().Health} {player.GetComponent<Animator>().current?.name}";
        }
        CollectableCounter counter = UnityEngine.Object.FindObjectOfType<CollectableCounter>();
        return counter == null ? status : status + " | " + counter.collectableText.text;
    }

    static void StartMenuScene()
    {
        StartMenu menu = Make("Start Menu", 0, 0).AddComponent<StartMenu>();
        MakeButton("Start", menu.gameObject, menu.StartGame);
        MakeButton("Quit", menu.gameObject, menu.QuitGame);
    }

    static void EndMenuScene()
    {
        EndMenu menu = Make("End Menu", 0, 0).AddComponent<EndMenu>();
        MakeButton("Main Menu", menu.gameObject, menu.StopGame);
        MakeButton("Quit", menu.gameObject, menu.quitGame);
    }

    static void LevelScene()
    {
        // Tagged so that Camera.main finds it; GrapplingGun turns the mouse position into a world
        // point through it.
        GameObject camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Centred at x 90 and 240 wide, the ground spans x -30 to 210, with its top at y 0. The
        // walls are centred at y 5 and are ten high, so they stand on it.
        Solid("Ground", 90, -0.5f, 240, 1).layer = GroundLayer;
        Solid("Left Wall", -20, 5, 1, 10).layer = GroundLayer;
        Solid("Right Wall", 205, 5, 1, 10).layer = GroundLayer;
        Solid("Saw", -14, 0.5f, 1, 1).AddComponent<Rotate>().gameObject.tag = "Saw";
        Solid("Spikes", -8, 0.25f, 2, 0.5f).tag = "Spikes";

        // The health bar is made before the player, which needs it; its damageable is filled in
        // once the player exists.
        Slider slider = Make("Health Bar", 0, 0).AddComponent<Slider>();
        HealthBar healthBar = slider.gameObject.AddComponent<HealthBar>();
        (GameObject player, GrapplingGun gun) = Player(healthBar);
        Set(healthBar, ("slider", slider), ("damageable", player.GetComponent<Damageable>()));

        LevelManager levelManager = Make("Level Manager", 0, 0).AddComponent<LevelManager>();
        levelManager.totalCollectables = 2;
        CollectableCounter counter = Make("Collectable Counter", 0, 0).AddComponent<CollectableCounter>();
        counter.collectableText = counter.gameObject.AddComponent<TMP_Text>();
        counter.levelManager = levelManager;
        // A prefab: it stays outside the scene and gets no calls. Both gems share it.
        GameObject effect = new GameObject("Gem Effect", true);
        effect.AddComponent<SpriteRenderer>();
        foreach (float x in new[] { -3f, 3f })
        {
            Collectable gem = Trigger("Gem", x, 1, 0.5f, 0.5f).AddComponent<Collectable>();
            gem.collectedEffect = effect;
            Set(gem, ("collectSound", Sound(gem.gameObject, "Collect Sound")));
        }
        GameObject finish = Trigger("Finish Line", 10, 1.5f, 1, 3);
        finish.AddComponent<AudioSource>();
        finish.AddComponent<FinishLine>();

        GameObject pauseMenu = Make("Pause Menu", 0, 0);
        PauseManager pauseManager = Make("Pause Manager", 0, 0).AddComponent<PauseManager>();
        pauseManager.pauseMenu = pauseMenu;
        MakeButton("Resume", pauseMenu, pauseManager.ResumeButtonOnClick);
        MakeButton("Main Menu", pauseMenu, pauseManager.MainMenu);
        MakeButton("Quit", pauseMenu, pauseManager.QuitGame);

        GameObject platform = Solid("Moving Platform", 16, 2.5f, 3, 0.5f);
        platform.layer = GroundLayer;
        // A second box: a trigger of the same size, raised by 0.3. It is added after the solid
        // box, so GetComponent<BoxCollider2D>() returns the solid one.
        Box(platform, 3, 0.5f, true).offset = new Vector2(0, 0.3f);
        // The waypoints at x 16 and 22 are root objects, so the platform's movement doesn't carry
        // them.
        Set(platform.AddComponent<WaypointFollower>(), ("waypoints", new[] { Make("Platform Waypoint A", 16, 2.5f), Make("Platform Waypoint B", 22, 2.5f) }));
        Set(platform.AddComponent<StickyPlatform>(), ("movingPlatformSoundEffect", Sound(platform, "Platform Sound")), ("grapplingGun", gun));
        // GrappleStick on the platform makes GrapplingGun set grapplingToMP when its grapple point
        // lands on the platform.
        Set(platform.AddComponent<GrappleStick>(), ("player", player), ("grapplingGun", gun));

        Crab(player);
        Enemy("Chaser", 60, 0.5f, 1, 1).AddComponent<EnemyBehavior>();
        Bull();
        RangedEnemy();
        Kevin();
    }

    static (GameObject, GrapplingGun) Player(HealthBar healthBar)
    {
        // At y 1, the 1 by 2 capsule spans y 0 to 2, so it rests on the ground's top.
        GameObject player = Make("Player", 0, 1);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        Damageable damageable = player.AddComponent<Damageable>();
        PlayerController controller = player.AddComponent<PlayerController>();
        PlayerLife life = player.AddComponent<PlayerLife>();
        player.AddComponent<GroundPound>();
        // Engine calls an object's scripts in the order they were added. GrapplingGun therefore
        // updates the grapple point before GrapplingRope draws it in the same frame.
        GrapplingGun gun = player.AddComponent<GrapplingGun>();
        player.AddComponent<LineRenderer>();
        player.AddComponent<GrapplingRope>();

        // A child at local (1, 0), so it moves with the player and is mirrored when his x scale
        // turns negative.
        GameObject attackArea = Trigger("Attack Area", 1, 0, 1.5f, 1.5f, player);
        Attack attack = attackArea.AddComponent<Attack>();
        attack.knockback = new Vector2(2, 1);
        Set(attack, ("attackSoundEffect", Sound(attackArea, "Sword Sound")));
        // Kept inactive; the attack state below shows it for that state's 0.3 s.
        attackArea.SetActive(false);
        // At local y -1.1 and 0.4 high, it spans -1.3 to -0.9, across the capsule's bottom at -1.
        // It stays active.
        GameObject stompArea = Trigger("Stomp Area", 0, -1.1f, 1, 0.4f, player);
        Set(stompArea.AddComponent<StompAttack>(), ("groundPound", player.GetComponent<GroundPound>()));

        Set(damageable, ("healthBar", healthBar));
        // No inspector fills this event, so it is created here before OnHit is added to it.
        damageable.damagableHit = new UnityEvent<int, Vector2>();
        damageable.damagableHit.AddListener(controller.OnHit);
        Set(controller, ("jumpableGround", (LayerMask)(1 << GroundLayer)), ("jumpSoundEffect", Sound(player, "Jump Sound")), ("attackAreaTransform", attackArea.transform));
        Set(life, ("damageable", damageable), ("grapplingGun", gun), ("deathSoundEffect", Sound(player, "Death Sound")),
            ("spikesDeathSoundEffect", Sound(player, "Spikes Death Sound")), ("sawDeathSoundEffect", Sound(player, "Saw Death Sound")), ("healthBar", healthBar));
        Set(gun, ("grappableLayers", (LayerMask)(1 << GroundLayer)));

        // Each name's index is the "state" value that plays it: SetInteger("state", 3) plays
        // falling, and 5 plays stomping.
        string[] movement = { "idle", "running", "jumping", "falling", "plummetting", "stomping" };
        animator.states.AddRange(movement.Select((name, value) => new AnimatorState { name = name, parameter = "state", value = value }));
        // While a trigger state plays, the parameters choose no state, so movement values don't
        // cut attack or death short.
        animator.states.Add(new AnimatorState { name = "attack", trigger = "attack", length = 0.3f, objects = { attackArea } });
        // At 0.9 s, about 45 frames of 0.02 s in, RestartLevel is sent to every script on the
        // player.
        animator.states.Add(new AnimatorState { name = "death", trigger = "death", length = 1, events = { (0.9f, "RestartLevel") } });
        return (player, gun);
    }

    static void Crab(GameObject player)
    {
        GameObject crab = Enemy("Crab", 40, 0.65f, 0.1f, 0.1f);
        crab.transform.localScale = new Vector3(13, 13, 1);
        EnemyCrab enemyCrab = crab.AddComponent<EnemyCrab>();
        enemyCrab.playerDamageable = player.GetComponent<Damageable>();
        Set(enemyCrab, ("snippingSoundEffect", Sound(crab, "Snipping Sound")), ("walkingSoundEffect", Sound(crab, "Walking Sound")));
    }

    static void Bull()
    {
        GameObject bull = Enemy("Bull", 80, 0.75f, 2, 1.5f);
        bull.AddComponent<Rigidbody2D>();
        bull.AddComponent<Damageable>();
        BullController controller = bull.AddComponent<BullController>();
        // The three areas sit at negative local x, ahead of the bull on its left; a negative x
        // scale on the bull would move them to its right.
        controller.detectionArea = Trigger("Detection Area", -3.5f, 0, 5, 2, bull).AddComponent<DetectionArea>();
        controller.wallDetection = Trigger("Wall Detection", -1.2f, 0.1f, 0.3f, 0.5f, bull).AddComponent<DetectionArea>();
        controller.hornArea = Trigger("Horn Area", -1.1f, 0.2f, 0.3f, 0.3f, bull).AddComponent<DetectionArea>();
        Set(controller, ("huffNPuffSoundEffect", Sound(bull, "Huff Sound")), ("trampleSoundEffect", Sound(bull, "Trample Sound")));
        // With no length, death stays. Its event at 0 fires on the first animator tick after
        // entering, and the one at 1 fires once about 1 s has passed.
        bull.GetComponent<Animator>().states.Add(new AnimatorState { name = "death", trigger = "death", events = { (0, "DisableMovementOnDeath"), (1, "RemoveGameObjectOnDeath") } });
        Solid("Bull Wall A", 70, 0.5f, 1, 1).layer = GroundLayer;
        Solid("Bull Wall B", 92, 0.5f, 1, 1).layer = GroundLayer;
    }

    static void RangedEnemy()
    {
        GameObject spear = new GameObject("Spear", true);
        spear.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(spear, 0.6f, 0.2f, true);
        spear.AddComponent<EnemyProjectile>().force = 8;

        GameObject thrower = Enemy("Spear Thrower", 110, 1, 1, 2);
        thrower.AddComponent<Damageable>();
        RangedEnemy ranged = thrower.AddComponent<RangedEnemy>();
        ranged.spear = spear;
        ranged.spearPosition = Make("Spear Position", -1.2f, 0.5f, thrower).transform;
        Set(ranged, ("shootSoundEffect", Sound(thrower, "Shoot Sound")));
    }

    static void Kevin()
    {
        GameObject projectile = new GameObject("Projectile", true);
        projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(projectile, 0.5f, 0.3f, true);
        Projectile flying = projectile.AddComponent<Projectile>();
        flying.damage = 2;
        flying.knockback = new Vector2(2, 1);

        GameObject kevin = Enemy("Kevin", 140, 1.5f, 2, 2);
        kevin.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // Seven square triggers, with sides 28, 24, 20, 16, 12, 8 and 2.4, all centred on Kevin.
        // They follow Enemy's solid 2 by 2 box, which stays the first BoxCollider2D.
        foreach (float half in new[] { 14f, 12, 10, 8, 6, 4, 1.2f })
            Box(kevin, half * 2, half * 2, true);
        Damageable damageable = kevin.AddComponent<Damageable>();
        DetectionZone zone = kevin.AddComponent<DetectionZone>();
        damageable.damagableHit = new UnityEvent<int, Vector2>();
        damageable.damagableHit.AddListener(zone.OnHit);
        Set(zone, ("waypoints", new[] { Make("Kevin Waypoint A", 134, 1.5f), Make("Kevin Waypoint B", 146, 1.5f) }), ("prepareAttackSoundEffect", Sound(kevin, "Prepare Attack Sound")));
        ProjectileLauncher launcher = kevin.AddComponent<ProjectileLauncher>();
        launcher.projectilePrefab = projectile;
        Set(launcher, ("launchPoint", Make("Launch Point", 1.5f, 0, kevin).transform));
        GameObject attackArea = Trigger("Kevin Attack", 1.8f, 0, 1.5f, 2, kevin);
        Attack attack = attackArea.AddComponent<Attack>();
        attack.attackDamage = 3;
        attack.knockback = new Vector2(3, 2);
        Set(attack, ("attackSoundEffect", Sound(attackArea, "Kevin Attack Sound")));
        attackArea.SetActive(false);
        // Kevin is flipped after his children are made. Positions use the parent's scale at the
        // time they are read, so the launch point at local x 1.5 lies at world x 140 - 1.5 =
        // 138.5.
        kevin.transform.localScale = new Vector3(-1, 1, 1);

        string[] states = { "idle", "moving", "shoot", "preparingAttack", "attack", "stopAttack" };
        Animator animator = kevin.GetComponent<Animator>();
        animator.states.AddRange(states.Select((name, value) => new AnimatorState { name = name, parameter = "state", value = value }));
        // Indices follow the array. State 2 is shoot, which lasts 1 s and calls FireProjectile
        // halfway; state 4 is attack, which shows the attack area for 0.5 s.
        animator.states[2].length = 1;
        animator.states[2].events.Add((0.5f, "FireProjectile"));
        animator.states[4].length = 0.5f;
        animator.states[4].objects.Add(attackArea);
        // With no length this state stays, and FadeRemoveBehavior gets OnStateEnter once and then
        // OnStateUpdate each frame.
        animator.states.Add(new AnimatorState { name = "death", trigger = "death", behaviours = { new FadeRemoveBehavior() } });
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        // Because x and y are set after SetParent, they are local to the parent. SetParent keeps
        // world scale, so under the crab's scale of 13 a child would get 1/13; resetting the scale
        // to 1 lets it take the 13.
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        GameObject gameObject = Make(name, x, y);
        Box(gameObject, width, height, false);
        return gameObject;
    }

    static GameObject Trigger(string name, float x, float y, float width, float height, GameObject parent = null)
    {
        GameObject gameObject = Make(name, x, y, parent);
        Box(gameObject, width, height, true);
        return gameObject;
    }

    static GameObject Enemy(string name, float x, float y, float width, float height)
    {
        GameObject enemy = Solid(name, x, y, width, height);
        enemy.tag = "Enemy";
        enemy.AddComponent<Animator>();
        enemy.AddComponent<SpriteRenderer>();
        return enemy;
    }

    /// <summary>
    /// A named child, so AudioSource.Play prints that name.
    /// </summary>
    static AudioSource Sound(GameObject owner, string name) => Make(name, 0, 0, owner).AddComponent<AudioSource>();

    static void MakeButton(string name, GameObject parent, Action onClick) => Make(name, 0, 0, parent).AddComponent<Button>().onClick.AddListener(onClick);

    // Sets serialized fields by name, private ones too, as the inspector does.
    static void Set(object target, params (string field, object value)[] fields)
    {
        // GetField sees the type's own fields and the public or protected ones it inherits. A name
        // it can't find makes GetField return null and the call throw; a value of the wrong type
        // makes SetValue throw.
        foreach ((string field, object value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
