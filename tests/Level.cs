using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: the tests run one at a time, each from Engine.Clear().
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a level holds around the player, with the names, tags and inspector fields the
/// scripts look up, as the engine would load the scene.
/// </summary>
sealed class Level
{
    public readonly PlayerStatus status;
    public readonly GameObject player;
    public readonly Shoot shoot;
    public readonly Text gold, combo, fever;

    public Level()
    {
        Engine.Clear();
        Host.Make("Main Camera", "MainCamera").With<Camera>().With<AudioSource>();
        Host.Make("Indicator").With<Image>().With<CanvasRenderer>();
        Host.Make("Vignette").With<RectTransform>().With<Image>();
        gold = Host.Make("CoinNumber").AddComponent<Text>();
        combo = Host.Make("Combo").AddComponent<Text>();
        fever = Host.Make("Fever").With<changeColors>().AddComponent<Text>();
        status = Host.Make("PlayerStatus").AddComponent<PlayerStatus>();
        status.Health = Engine.Prefab(Host.Make("Heart", "Health"));
        status.Coin = Engine.Prefab(Host.Make("CoinIcon"));
        (status.CoinNumber, status.ComboUI, status.FeverUI) = (gold.gameObject, combo.gameObject, fever.gameObject);

        player = Host.Body("Cube", "Player", 0.5f, false).With<SpriteRenderer>().With<Animator>().With<AudioSource>().With<TrailRenderer>();
        player.AddComponent<Player_Controller>().halfHealth = Engine.Prefab(Host.Make("HalfHeart", "HalfHealth"));
        shoot = player.AddComponent<Shoot>();
        shoot.Arrow = Shot("Arrow").With<Destroy_Arrows>(a => a.rb = a.gameObject).GetComponent<Rigidbody2D>();
        shoot.ENode = Shot("ENode").With<EnhancedNode>(n => n.rb = n.gameObject).GetComponent<Rigidbody2D>();
        Engine.Prefab(shoot.Arrow.gameObject);
        Engine.Prefab(shoot.ENode.gameObject);
        shoot.fireForce = 1000;
        shoot.datRing = Engine.Prefab(Host.Make("Ring"));
        shoot.datCross = Engine.Prefab(Host.Make("Cross"));
        shoot.shield = Engine.Prefab(Host.Make("Shield", "Shield"));
        shoot.wrong = Host.Make("Miss").AddComponent<AudioSource>();
    }

    static GameObject Shot(string name) => Host.Body(name, "Bullet", 0.3f, true).With<SpriteRenderer>();

    public int Hearts => GameObject.FindGameObjectsWithTag("Health").Length;

    /// <summary>Clicks at world point at with the first frame on the beat, then lets the shot fly.</summary>
    public void ClickOnBeat(Vector2 at)
    {
        Host.RunUntil(() => shoot.theBeat);
        Host.Click(at);
        Host.Run(0.05f);
    }

    public void ClickOffBeat(Vector2 at)
    {
        Host.RunUntil(() => !shoot.theBeat);
        Host.Click(at);
    }
}

static class Host
{
    /// <summary>Compares two floats to four places.</summary>
    public static readonly IEqualityComparer<(float, float)> Close = new Near();

    sealed class Near : IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => Math.Abs(a.Item1 - b.Item1) < 1e-4 && Math.Abs(a.Item2 - b.Item2) < 1e-4;

        public int GetHashCode((float, float) value) => 0;
    }

    public static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    public static GameObject With<T>(this GameObject gameObject, Action<T> set = null) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        set?.Invoke(component);
        return gameObject;
    }

    /// <summary>An object with a Rigidbody2D and a circle collider.</summary>
    public static GameObject Body(string name, string tag, float radius, bool trigger) =>
        Make(name, tag).With<Rigidbody2D>().With<CircleCollider2D>(c => (c.radius, c.isTrigger) = (radius, trigger));

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    public static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < 6000, "never came within 100 seconds");
            Engine.Frame();
        }
    }

    /// <summary>Puts the mouse on world point at, for the main camera at its default size.</summary>
    public static void Mouse(Vector2 at)
    {
        Vector3 camera = Camera.main.transform.position;
        Input.mousePosition = new Vector3(640 + (at.x - camera.x) * 72, 360 + (at.y - camera.y) * 72, 0);
    }

    /// <summary>Presses the left button with the mouse on world point at, for one frame.</summary>
    public static void Click(Vector2 at)
    {
        Mouse(at);
        Input.PressMouseButton(0);
        Engine.Frame();
    }

    public static GameObject At(this GameObject gameObject, float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }
}
