/*
 * Builds the objects of a Level1 scene by hand on the stub engine, then plays it frame by frame.
 * Prefab objects are built in the scene and taken out with Engine.Prefab; scene objects reach them
 * and each other through public fields. The main loop sets the input before each Engine.Frame, so
 * that frame's Update sees it, and reads the scene back after the frame. The helpers at the end
 * give every object a blank sprite and, where needed, a body and circle colliders.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for Level1 on the stand-in engine and no more. It builds the
/// objects the scene holds, with the names, tags and fields the scripts look up, then plays about
/// ten seconds: it holds D for a while and clicks on the beats with the mouse on the nearest enemy,
/// printing a line each second. Blank sprites stand in for the art.
/// </summary>
static class Program
{
    /// <summary>
    /// Half the view's height in world units. With the stub's 720-pixel-high screen, one unit spans
    /// 720 / (2 × 10) = 36 pixels, which is the factor the click mapping below uses.
    /// </summary>
    const float CameraSize = 10;

    static void Main()
    {
        // Engine.Frame applies a requested scene change only at its end, and then removes every
        // root object that is not kept. That is why this frame runs before anything is built.
        SceneManager.LoadScene("Level1");
        Engine.Frame();

        // Engine.Prefab takes the object out of the scene. Components and public fields set on it
        // afterwards still reach every copy, because Instantiate clones the components and copies
        // their public fields.
        var explosion = Engine.Prefab(Sprite("Explosion"));
        explosion.AddComponent<SelfDestruction>().time = 0.5f;
        var coin = Sprite("Coin");
        coin.AddComponent<AudioSource>();
        // A wide trigger circle of radius 3 and a small solid one of 0.3, the same pair the coin
        // test builds.
        Circle(coin, 3, true);
        Circle(coin, 0.3f, false);
        coin.AddComponent<Coin>();
        // Coin was added while the object was still in the scene. Frame never wakes a behaviour
        // whose object has become a prefab, and it clears the pending list, so only copies run
        // Coin.
        Engine.Prefab(coin);
        var enemy = Body(Sprite("Enemy1", "Enemy"), 0.5f, false);
        // The chaser's rb2d points at its own body, while coin and explosion point at prefabs. On
        // a copy, CopyFields redirects rb2d to the copy's body, and coin and explosion stay the
        // shared prefabs.
        var chaser = enemy.AddComponent<Enemy_Type1_Script>();
        (chaser.rb2d, chaser.coin, chaser.explosion) = (enemy.GetComponent<Rigidbody2D>(), coin, explosion);
        Engine.Prefab(enemy);

        // The camera sits at z = -10. ScreenToWorldPoint adds the screen z to the camera's z, so a
        // click at z 0 maps to world z -10.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = CameraSize;
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("Indicator").AddComponent<Image>().gameObject.AddComponent<CanvasRenderer>();
        new GameObject("Vignette").AddComponent<RectTransform>().gameObject.AddComponent<Image>();

        var status = new GameObject("PlayerStatus").AddComponent<PlayerStatus>();
        status.Health = Engine.Prefab(Sprite("Heart", "Health"));
        status.Coin = Engine.Prefab(Sprite("CoinIcon"));
        status.CoinNumber = new GameObject("CoinNumber").AddComponent<Text>().gameObject;
        status.ComboUI = new GameObject("Combo").AddComponent<Text>().gameObject;
        status.FeverUI = new GameObject("Fever").AddComponent<Text>().gameObject;
        status.FeverUI.AddComponent<changeColors>();

        var player = Body(Sprite("Cube", "Player"), 0.5f, false);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<TrailRenderer>();
        player.AddComponent<Player_Controller>().halfHealth = Engine.Prefab(Sprite("HalfHeart", "HalfHealth"));
        var shoot = player.AddComponent<Shoot>();
        var arrow = Shot("Arrow");
        arrow.AddComponent<Destroy_Arrows>().rb = arrow;
        // When given a component, Instantiate returns the copy's matching component, so Shoot is
        // handed the prefab's Rigidbody2D rather than its object.
        shoot.Arrow = Engine.Prefab(arrow).GetComponent<Rigidbody2D>();
        var node = Shot("ENode");
        node.AddComponent<EnhancedNode>().rb = node;
        shoot.ENode = Engine.Prefab(node).GetComponent<Rigidbody2D>();
        shoot.fireForce = 1000;
        shoot.datRing = Engine.Prefab(Sprite("Ring"));
        shoot.datRing.AddComponent<SelfDestruction>().time = 0.3f;
        shoot.datCross = Engine.Prefab(Sprite("Cross"));
        shoot.datCross.AddComponent<SelfDestruction>().time = 0.3f;
        shoot.shield = Engine.Prefab(Sprite("Shield", "Shield"));
        shoot.wrong = new GameObject("Miss").AddComponent<AudioSource>();
        Sprite("AimArrow").AddComponent<ArrowSpin>().Rabbit = player;

        var spawnPoint = new GameObject("SpawnPoint").transform;
        // x = 24 lies past the view's right edge, which is 10 × 1280 / 720 ≈ 17.8 units from the
        // camera.
        spawnPoint.position = new Vector3(24, 0, 0);
        var wave = new SpawnEnemy.Wave { loc = spawnPoint, num = 4, rate = 2, enemy = enemy.GetComponent<Rigidbody2D>() };
        new GameObject("EnemySpawnManager").AddComponent<SpawnEnemy>().waves = new[] { wave };

        // D is held for the first 150 frames, which is 2.5 s at the default 1/60 s per frame; the
        // whole loop of 600 frames covers 10 s.
        Input.HoldKey(KeyCode.D);
        bool wasOnBeat = false;
        for (int frame = 1; frame <= 600; frame++)
        {
            if (frame == 150)
                Input.ReleaseKey(KeyCode.D);
            // The nearest live Enemy by distance in the x-y plane. It is null when no enemy is
            // left, and then no click is made.
            var target = GameObject.FindGameObjectsWithTag("Enemy").OrderBy(e => Distance(e, player)).FirstOrDefault();
            // Clicks only on the frame when theBeat turns true, not on every frame it stays true,
            // so each beat gives exactly one press.
            if (shoot.theBeat && !wasOnBeat && target != null)
            {
                Vector3 at = target.transform.position - camera.transform.position;
                // Inverts ScreenToWorldPoint. An enemy 9 units right of the camera and 2 below it
                // gives (640 + 9 × 36, 360 - 2 × 36) = (964, 288).
                Input.mousePosition = new Vector3(640 + at.x * 360 / CameraSize, 360 + at.y * 360 / CameraSize, 0);
                Input.PressMouseButton(0);
            }
            wasOnBeat = shoot.theBeat;
            Engine.Frame();
            // Prints every 60 frames, once a second. A Health copy counts as a full heart and a
            // HalfHealth copy as 0.5, so two of each read 3. Prefabs have left the object list, so
            // only copies are found.
            if (frame % 60 == 0)
                Console.WriteLine($"{frame / 60,2}s  player {player.transform.position}  combo {status.counter}  gold {status.gold}  " +
                    $"hearts {GameObject.FindGameObjectsWithTag("Health").Length + 0.5f * GameObject.FindGameObjectsWithTag("HalfHealth").Length}  " +
                    $"enemies {GameObject.FindGameObjectsWithTag("Enemy").Length}  scene {SceneManager.GetActiveScene().name}");
        }
    }

    /// <summary>
    /// The tag defaults to Untagged; the blank Sprite only fills the renderer's field.
    /// </summary>
    static GameObject Sprite(string name, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
        return gameObject;
    }

    static void Circle(GameObject gameObject, float radius, bool trigger)
    {
        var collider = gameObject.AddComponent<CircleCollider2D>();
        (collider.radius, collider.isTrigger) = (radius, trigger);
    }

    /// <summary>
    /// Adds the body first and then the circle, and returns the same object it was given.
    /// </summary>
    static GameObject Body(GameObject gameObject, float radius, bool trigger)
    {
        gameObject.AddComponent<Rigidbody2D>();
        Circle(gameObject, radius, trigger);
        return gameObject;
    }

    /// <summary>
    /// Arrows and enhanced nodes share this shape: a Bullet-tagged body with a trigger circle of
    /// radius 0.3.
    /// </summary>
    static GameObject Shot(string name) => Body(Sprite(name, "Bullet"), 0.3f, true);

    /// <summary>
    /// Casting to Vector2 drops z, so only the distance in the x-y plane counts.
    /// </summary>
    static float Distance(GameObject a, GameObject b) => ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude;
}
