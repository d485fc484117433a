/*
 * Checks the camera climb, the boss fight and the move from the level to the shop on a Level-built
 * scene. The Bullet and Boss helpers make trigger and solid bodies with set radii and positions.
 * The boss gets four health points and prefabs for its coins, map and explosion. Each test
 * advances fixed 0.02-second frames or runs time, then checks transforms, tags, the active scene
 * and destroyed objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Player shots are tagged Bullet and made as triggers with a radius of 0.3.
    /// </summary>
    static GameObject Bullet(float x, float y) => Host.Body("Arrow", "Bullet", 0.3f, true).At(x, y);

    /// <summary>
    /// The boss sits at (0, 20) with a maximum health of 4. Its coin, map and explosion are prefabs
    /// made from fresh objects.
    /// </summary>
    static GameObject Boss(GameObject bar) => Host.Body("Boss", "Enemy", 1, false).At(0, 20).With<BossHealth>(b =>
        (b.max_Health, b.healthBar, b.coin, b.map, b.explosion) = (4, bar, Engine.Prefab(Host.Make("Coin", "Coin")), Engine.Prefab(Host.Make("Map")), Engine.Prefab(Host.Make("Explosion"))));

    [Fact]
    public void TheCameraRisesSlowlyWhileTheSpawnerLivesFastAfterThenTheBossComesAndTheMusicSwaps()
    {
        var level = new Level();
        var boss = Host.Make("Boss");
        boss.SetActive(false);
        var camera = GameObject.Find("Main Camera").With<MoveCamera>(m => m.boss = boss).With<CameraShake>().transform;
        var pos = Host.Make("CameraPos").With<CameraPos>().With<AudioSource>(a => a.mute = true);
        var music = Host.Make("AudioManager");
        var spawner = Host.Make("EnemySpawnManager");
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // While the spawner exists, two steps raise the camera, its target and the player by 0.02
        // in all.
        Assert.Equal((0.02f, 0.02f), (camera.position.y, pos.transform.position.y), Host.Close);
        Assert.Equal(0.02f, level.player.transform.position.y, 4);
        Object.Destroy(spawner);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // With the spawner gone, three more steps add 0.34, which is faster.
        Assert.Equal((0.36f, 0.36f), (camera.position.y, pos.transform.position.y), Host.Close);
        var enemy = Host.Make("Enemy", "Enemy");
        Host.Run(8);
        // The climb goes past 112, but the boss stays inactive while an Enemy-tagged object
        // remains.
        Assert.True(camera.position.y >= 112);
        Assert.False(boss.activeSelf);
        Object.Destroy(enemy);
        Host.Run(0.1f);
        // Once the last enemy is gone, the boss activates. The old music object is destroyed and
        // the camera's own audio is unmuted.
        Assert.True(boss.activeSelf && music == null && !pos.GetComponent<AudioSource>().mute);

        Host.Click(new Vector2(0, 0));
        // A click shakes the camera off its target, and it settles back within 0.3 seconds.
        Assert.NotEqual((pos.transform.position.x, pos.transform.position.y), (camera.position.x, camera.position.y));
        Host.Run(0.3f);
        Assert.Equal((pos.transform.position.x, pos.transform.position.y), (camera.position.x, camera.position.y));
    }

    [Fact]
    public void BulletsTakeTwoHealthShrinkingTheBarAndAtDeathComeCoinsTheMapAndAnExplosion()
    {
        var level = new Level();
        var bar = Host.Make("HealthBar");
        var boss = Boss(bar);
        Engine.Frame(0.02f);
        // At full health, the bar's x scale is 0.852. One bullet halves it to 0.426, so each
        // bullet takes 2 of the 4 health.
        Assert.Equal(0.852f, bar.transform.localScale.x, 4);
        Bullet(0, 20);
        Engine.Frame(0.02f);
        Assert.Equal(0.426f, bar.transform.localScale.x, 4);
        Bullet(0, 20);
        // The second bullet kills the boss. Coins and the map appear, and the explosion only after
        // about 0.7 to 0.9 seconds, when the boss is gone.
        Host.Run(0.7f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Coin").Length, 15, 49);
        Assert.Equal((0.78f, 128.83f), (GameObject.Find("Map(Clone)").transform.position.x, GameObject.Find("Map(Clone)").transform.position.y), Host.Close);
        Assert.True(GameObject.Find("Explosion(Clone)") == null);
        Host.Run(0.2f);
        Assert.True(boss == null && GameObject.Find("Explosion(Clone)") != null);
    }

    [Fact]
    public void TheBossWinsTheGameAtZeroHealthDroppingTheCanvasAndLoadingYouWin()
    {
        var level = new Level();
        var canvas = Host.Make("Canvas");
        var boss = Boss(Host.Make("Bar")).With<WintheGame>();
        Engine.Frame();
        Assert.Equal("", SceneManager.GetActiveScene().name);
        // Setting health to 0 is enough for the next frame to destroy the canvas and load YouWin.
        boss.GetComponent<BossHealth>().cur_Health = 0;
        Engine.Frame();
        Assert.True(canvas == null);
        Assert.Equal("YouWin", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BarragesFireTheirArraysAndBossBulletsGoWithTheGeneratorOrAfterFiveSeconds()
    {
        Engine.Clear();
        var bullet = Engine.Prefab(Host.Make("BossBullet", "BulletHell").With<Rigidbody2D>().With<BossBullet>(b => b.rb = b.gameObject));
        // The barrage fires 3 bullets per array across 4 arrays. Mirroring doubles the 12 to 24
        // after 0.2 seconds.
        var hell = new BulletHell.Hell { bullets_per_array = 3, total_arrays = 4, array_spread = 90, fire_rate = 20, bullet_speed = 100, waitingTime = 10, mirror = true };
        hell.bullet = bullet.GetComponent<Rigidbody2D>();
        var generator = Host.Make("BarrageGenerator").With<BulletHell>(b => b.Barrages = new[] { hell });
        Host.Run(0.2f);
        var fired = GameObject.FindGameObjectsWithTag("BulletHell");
        Assert.Equal(24, fired.Length);
        Assert.Equal(2f, fired[0].GetComponent<Rigidbody2D>().velocity.magnitude, 4);
        // The fired bullets are gone after 5 seconds. A bullet made later is destroyed within two
        // frames of the generator's removal.
        Host.Run(5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BulletHell"));
        Object.Instantiate(bullet, new Vector3(0, 0, 0), Quaternion.identity);
        Object.Destroy(generator);
        Engine.Frame();
        Engine.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("BulletHell"));
    }

    [Fact]
    public void ThePlayersTouchOnTheMapResetsTheComboClearsTheIndicatorAndVignetteAndLoadsShop1()
    {
        var level = new Level();
        var indicator = GameObject.Find("Indicator").GetComponent<Image>();
        var vignette = GameObject.Find("Vignette").GetComponent<Image>();
        // The map has a trigger collider at (3, 0). Moving the player there causes the touch in
        // the next physics step.
        Host.Make("Map").At(3, 0).With<CircleCollider2D>(c => c.isTrigger = true).With<Map>();
        level.status.counter = 12;
        Engine.Frame(0.02f);
        level.player.At(3, 0);
        Engine.Frame(0.02f);
        Assert.Equal((0, 0f, 0f), (level.status.counter, indicator.color.a, vignette.color.a));
        Assert.Equal("Shop1", SceneManager.GetActiveScene().name);
        // The player's status object outlives the load into Shop1.
        Assert.True(level.status != null);
    }
}
