/*
 * Builds the Cosmodrome scene on the stub engine and plays it from lines of text. Engine.Load runs
 * first, so no Awake fires until the first Engine.Step. That lets the constructor wire every
 * field, private ones through Engine.Set, before any script reads them. Make places scene objects
 * in world units, Blank turns new objects into prefabs whose scripts never run, and Indicator adds
 * the children and fields a StatusIndicator needs. Frame hands each line to Input, steps once and
 * copies the character's punching state onto the hitbox; Report then reads the player, the Shank
 * and Application.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

// The engine's part for one scene of the Cosmodrome level: builds it from the game's classes, as a
// scene load would, and plays frames of typed input. Prefabs are blank placeholders holding only
// the components the scripts read.
public class Cosmodrome
{
    /// <summary>
    /// The hero is grounded through the mask 1 &lt;&lt; 8 = 256 and the weapon gets 1 &lt;&lt; 9 =
    /// 512; the Shank is the one object put on layer 9.
    /// </summary>
    public const int GroundLayer = 8, EnemyLayer = 9, PlayerLayer = 10;

    public GameObject player, punch, cam, shank;
    public PlatformerCharacter2D character;
    public Player hero;
    public Weapon weapon;
    public PlayerPunch fist;
    public Enemy enemy;
    public StatusIndicator hud;

    static readonly Material white = new Material { name = "White" }, red = new Material { name = "Red" };

    public Cosmodrome()
    {
        // Must come first: Load empties the engine's object list and defers Awake, so anything
        // made before it would be dropped from the scene.
        Engine.Load("Cosmodrome");

        new GameObject("Cloth", typeof(Cloth)).tag = "Cloth";
        // A centre at y -100000 with radius 100000 puts the ground's top at y 0, under the hero's
        // feet.
        GameObject ground = Make("Ground", null, 0, -100000, typeof(Collider2D));
        ground.layer = GroundLayer;
        ground.GetComponent<Collider2D>().radius = 100000;
        new GameObject("GameMaster", typeof(GameMaster), typeof(CameraShake));
        GameObject hudObject = Make("HUD", null, 0, 0);
        // Player.Start looks the HUD up by this tag at the first Step.
        hudObject.tag = "PlayerStatusIndicator";
        hud = Indicator(hudObject, Make("Name", hudObject.transform, 0, 0, typeof(Text)));

        // The hero: feet at y 0, the gun and the punch hitbox ahead of it
        player = Make("Player", null, 0, 1, typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D));
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.GetComponent<Collider2D>().radius = 0.8f;
        // Make sets world positions, so these children are placed in world units, not relative to
        // the player at y 1.
        Make("GroundCheck", player.transform, 0, 0.1f);
        Make("CeilingCheck", player.transform, 0, 1.9f);
        Make("JetPackPoint", player.transform, -0.3f, 1);
        GameObject gun = Make("Weapon", player.transform, 0.3f, 1.2f, typeof(AudioSource));
        Make("FirePoint", gun.transform, 0.9f, 1.2f);
        GameObject shellPoint = Make("ShellEjectionPoint", gun.transform, 0.3f, 1.3f);
        punch = Make("PlayerPunch", player.transform, 0.8f, 1.2f, typeof(Collider2D));
        punch.GetComponent<Collider2D>().isTrigger = true;
        punch.GetComponent<Collider2D>().radius = 0.6f;
        // Inactive, so PlayerPunch gets no Awake or Update until Frame first switches it on.
        punch.SetActive(false);

        character = player.AddComponent<PlatformerCharacter2D>();
        // A private field, set by name; Engine.Set throws if the class has no such field.
        Engine.Set(character, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        character.jetPackEffect = Blank("JetPackFlame");
        character.jetpackSound = player.AddComponent<AudioSource>();
        character.jumpSound = player.AddComponent<AudioSource>();
        character.punchWooshSound = player.AddComponent<AudioSource>();
        character.landingSound = player.AddComponent<AudioSource>();
        character.weapon = gun;
        player.AddComponent<Platformer2DUserControl>();
        hero = player.AddComponent<Player>();

        Transform damageText = Blank("DamageText", typeof(Text), typeof(Rigidbody2D));
        weapon = gun.AddComponent<Weapon>();
        weapon.whatToHit = 1 << EnemyLayer;
        weapon.aSources = new[] { gun.GetComponent<AudioSource>() };
        weapon.ShellEjectionPoint = shellPoint.transform;
        weapon.BulletTrailPrefab = Blank("BulletTrail", typeof(LineRenderer));
        weapon.MuzzleFlashPrefab = Blank("MuzzleFlash");
        weapon.ShellPrefab = Blank("Shell", typeof(Rigidbody2D));
        weapon.bulletDebris = Blank("BulletDebris", typeof(Rigidbody2D));
        weapon.hitPrefab = Blank("HitParticle");
        weapon.damageTextPrefab = damageText;
        weapon.damageTextCritPrefab = Blank("DamageTextCrit", typeof(Text), typeof(Rigidbody2D));

        fist = punch.AddComponent<PlayerPunch>();
        fist.punchSound = new[] { punch.AddComponent<AudioSource>(), punch.AddComponent<AudioSource>() };
        fist.punchDamage = 20;
        fist.punchEffect = Blank("PunchEffect");
        fist.damageTextPrefab = damageText;

        cam = Make("Main Camera", null, 0, 3);
        cam.tag = "MainCamera";
        cam.AddComponent<PlayerXTracker>().Player = player;

        // One Shank with its status bar and name, and its death prefab
        shank = Make("Shank", null, 8, 1, typeof(Collider2D));
        shank.layer = EnemyLayer;
        shank.GetComponent<Collider2D>().radius = 0.7f;
        shank.AddComponent<EnemyAI>();
        GameObject status = Make("Status", shank.transform, 8, 2.5f, typeof(Canvas));
        GameObject shankName = Make("Name", shank.transform, 8, 3, typeof(Text), typeof(CanvasGroup), typeof(StatusNameFade));
        enemy = shank.AddComponent<Enemy>();
        enemy.maxHealth = 60;
        enemy.statusIndicator = Indicator(status, shankName);
        // Indicator has just made HealthBar a direct child of status, which is all Transform.Find
        // searches.
        status.transform.Find("HealthBar").gameObject.AddComponent<StatusBarFade>();
        enemy.deathPrefab = ShankDeath();

        // A trigger, so the engine sends trigger messages to its Restarter when another collider
        // overlaps it.
        Make("KillZone", null, -15, 1, typeof(Collider2D), typeof(Restarter)).GetComponent<Collider2D>().isTrigger = true;
    }

    /// <summary>
    /// The parent is set before the position, and position is a world position, so x and y place
    /// the object in world units whatever its parent.
    /// </summary>
    public static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Marked as a prefab, the object and its children run no scripts; Instantiate makes the live
    /// copies.
    /// </summary>
    public static Transform Blank(string name, params Type[] components)
    {
        return Engine.Prefab(new GameObject(name, components)).transform;
    }

    // A health bar, a name and a hit vignette, as the StatusIndicator reads them
    public static StatusIndicator Indicator(GameObject on, GameObject characterName)
    {
        GameObject bar = Make("HealthBar", on.transform, 0, 0, typeof(RectTransform), typeof(Image), typeof(CanvasGroup));
        GameObject vignette = Make("Vignette", on.transform, 0, 0, typeof(RectTransform), typeof(CanvasGroup));
        var indicator = on.AddComponent<StatusIndicator>();
        // heathBarRect is private, so it is set by name as a scene load would.
        Engine.Set(indicator, "heathBarRect", bar.transform);
        Engine.Set(indicator, "characterName", characterName.GetComponent<Text>());
        indicator.vignette = (RectTransform)vignette.transform;
        indicator.whiteHealthMat = white;
        indicator.redHealthMat = red;
        return indicator;
    }

    // Burning bits that go in 3 to 5 s, a body part that explodes after 1.8 s and a flung part
    static Transform ShankDeath()
    {
        Transform death = Blank("ShankDeath", typeof(ShankDeathExplosion));
        var body = Make("Body", death, 0, 0, typeof(Rigidbody2D), typeof(AudioSource)).AddComponent<ShankExplosionEffect2>();
        // ExplosionSound and Explosion are separate prefabs rather than children, so an
        // Instantiate of ShankDeath keeps these fields pointing at the prefabs instead of at
        // copies.
        body.explosionSound = Blank("ExplosionSound", typeof(AudioSource));
        body.explosionSound.gameObject.AddComponent<ShankExplosionEffect>().explosionSound = new AudioClip { name = "Explosion" };
        body.extraExplosion = Blank("Explosion");
        Make("Part", death, 0, 0, typeof(Rigidbody2D), typeof(ShankDeathExplosion));
        return death;
    }

    // One frame: the keys and buttons pressed ("left_ctrl" for "left ctrl") and axes as Name=value
    public void Frame(string line)
    {
        // For "Horizontal=1 Fire1 left_ctrl" this sets the Horizontal axis to 1 and presses Fire1
        // and "left ctrl"; an empty line still steps a frame.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2)
            {
                // Invariant culture, so "0.5" parses the same in every locale; a value that is not
                // a number throws FormatException.
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
            }
            else
            {
                Input.Press(word.Replace('_', ' '));
            }
        }
        Engine.Step();
        // The punch animation switches the hitbox on in the game
        if (player != null)
        {
            // Set after the Step, so the hitbox follows this frame's punching during the next
            // Step.
            punch.SetActive(character.isPunching);
        }
    }

    public string Report()
    {
        string where = player != null ? $"at {player.transform.position}, health {hero.curHealth}/{hero.maxHealth}" : "gone";
        string foe = shank != null ? $"health {enemy.curHealth}/{enemy.maxHealth}" : "dead";
        return $"Player {where}; Shank {foe}; level asked for: {Application.levelAsked ?? "none"}";
    }
}
