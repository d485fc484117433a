/*
 * Checks the three enemy scripts, the wave spawner with its music layers, and the coin against the
 * stub engine. Each test builds a Level and its objects with the Host helpers. It then steps time
 * by fixed amounts with Engine.Frame or Host.Run and asserts positions, animator parameters, names
 * and counts at chosen moments. Frame(0.02f) is used wherever physics is measured, because it
 * gives exactly one fixed step per frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Each read builds a new explosion prefab.
    /// </summary>
    static GameObject Explosion => Engine.Prefab(Host.Make("Explosion"));

    /// <summary>
    /// A Bullet-tagged trigger circle placed on the target's centre, so the two overlap on the next
    /// physics step.
    /// </summary>
    static GameObject Bullet(GameObject at) => Host.Body("Arrow", "Bullet", 0.3f, true).At(at.transform.position.x, at.transform.position.y);

    [Fact]
    public void TypeOneChasesAtTheLevelsSpeedAndDiesToOneBulletWithAnExplosion()
    {
        var level = new Level();
        level.player.At(0, -10);
        var enemy = Host.Body("Enemy1", "Enemy", 0.5f, false).At(0, 10)
            .With<Enemy_Type1_Script>(e => (e.coin, e.explosion) = (Engine.Prefab(Host.Make("Coin")), Explosion));
        // One fixed step per frame, so each move equals speed × 0.02. A drop of 0.135 means 6.75
        // units a second at the start, and the further 0.2 after previouslv is set to 3 means 10.
        Engine.Frame(0.02f);
        Assert.Equal(10 - 0.135f, enemy.transform.position.y, 4);
        level.status.previouslv = 3;
        Engine.Frame(0.02f);
        Assert.Equal(10 - 0.335f, enemy.transform.position.y, 4);
        Bullet(enemy);
        Engine.Frame(0.02f);
        Assert.True(enemy == null);
        // Instantiate names each copy by appending (Clone) to the original's name.
        Assert.True(GameObject.Find("Explosion(Clone)") != null);
    }

    [Fact]
    public void TypeTwoGoesIdleChargingLaunchRecoilInTurnAndDiesToOneBullet()
    {
        var level = new Level();
        var enemy = Host.Make("Enemy2", "Enemy").At(6, 3).With<Animator>().With<Enemy_Type2_Script>(e => (e.itself, e.coin) = (e.gameObject, Engine.Prefab(Host.Make("Coin"))));
        var animator = enemy.GetComponent<Animator>();
        var changes = new List<(int, float, float, float)>();
        float recoilTurn = 0;
        // At 60 frames a second the first Update comes before any physics step has set x and y.
        for (int i = 1; i <= 260; i++)
        {
            int state = animator.GetInteger("State");
            Engine.Frame();
            if (state == 3 && recoilTurn == 0)
                recoilTurn = enemy.transform.rotation.z;
            if (animator.GetInteger("State") != state)
                changes.Add((animator.GetInteger("State"), i / 60f, enemy.transform.position.magnitude, enemy.transform.rotation.z));
        }
        Assert.Equal(new[] { 1, 2, 3, 4 }, changes.Take(4).Select(c => c.Item1));
        // Each state schedules its exit in the first Update after it begins.
        Assert.Equal((1.0167f, 2.4333f), (changes[0].Item2, changes[1].Item2), Host.Close);
        Assert.InRange(changes[1].Item3, 4, 5);
        Assert.InRange(changes[2].Item3, 0, 2);
        // Recoil turns the launch angle of -63.4 degrees back by 6 degrees a frame, to 0 by its end.
        Assert.Equal(Mathf.Sin(-57.4f * Mathf.PI / 360), recoilTurn, 3);
        Assert.Equal(0f, changes[3].Item4);
        // This enemy was built without a collider, so one is added here for the bullet to touch.
        enemy.AddComponent<CircleCollider2D>();
        Bullet(enemy);
        Engine.Frame(0.02f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void TypeThreeTellsTheAnimatorEachHitAndDiesOnExactlyTheFourth()
    {
        var level = new Level();
        level.player.At(-100, 0);
        var enemy = Host.Body("Enemy3", "Enemy", 0.5f, false).With<Animator>()
            .With<Enemy_Type3_Script>(e => (e.coin, e.explosion) = (Engine.Prefab(Host.Make("Coin")), Explosion));
        Engine.Frame(0.02f);
        for (int hit = 1; hit <= 4; hit++)
        {
            Assert.True(enemy != null);
            var bullet = Bullet(enemy);
            Engine.Frame(0.02f);
            // Destroying each bullet after its frame leaves only the next one touching the enemy,
            // so every hit arrives as a fresh contact.
            Object.Destroy(bullet);
            Assert.Equal(hit, enemy.GetComponent<Animator>().GetInteger("Damaged"));
        }
        Engine.Frame(0.02f);
        Assert.True(enemy == null);
        Assert.True(GameObject.Find("Explosion(Clone)") != null);
    }

    [Fact]
    public void WavesSpawnAfterOneAndAHalfSecondsThenFourApartEachUnmutingALayerAndTheSpawnerStopsOnTheLast()
    {
        var level = new Level();
        var loc = Host.Make("Loc").At(20, 0).transform;
        Rigidbody2D Enemy(string name) => Engine.Prefab(Host.Make(name, "Enemy").With<Rigidbody2D>()).GetComponent<Rigidbody2D>();
        var wave = new SpawnEnemy.Wave { loc = loc, alt_loc = loc, num = 2, alt_num = 1, rate = 10, enemy = Enemy("Grunt"), alt_enemy = Enemy("Alt") };
        var spawner = Host.Make("EnemySpawnManager").AddComponent<SpawnEnemy>();
        spawner.waves = new[] { wave, wave };
        var music = Host.Make("AudioManager").With<AudioSource>().With<AudioSource>().With<AudioSource>().With<BackgroundMusic>().GetComponents<AudioSource>();
        foreach (var layer in music)
            layer.mute = true;
        // The runs add up to 1.4, 1.7, 5.3 and 5.7 s, which bracket the first wave at 1.5 s and
        // the second at 5.5 s.
        Host.Run(1.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(0.3f);
        // Three enemies come from num = 2 and alt_num = 1, and they appear in this interleaved
        // order.
        Assert.Equal(new[] { "Grunt(Clone)", "Alt(Clone)", "Grunt(Clone)" }, GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.name));
        // Each wave unmutes one more layer: after the first wave only layer 0 plays, and after the
        // second, layers 0 and 1.
        Assert.Equal(new[] { false, true, true }, music.Select(m => m.mute));
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            Object.Destroy(enemy);
        Host.Run(3.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(0.4f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal(new[] { false, false, true }, music.Select(m => m.mute));
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            Object.Destroy(enemy);
        // Two frames after the last wave's enemies are destroyed, the spawner has switched its own
        // object off.
        Engine.Frame();
        Engine.Frame();
        Assert.False(spawner.gameObject.activeSelf);
    }

    [Fact]
    public void ACoinIsDrawnToThePlayerGivesOneGoldOnTouchAndGoesAfterSevenSeconds()
    {
        var level = new Level();
        GameObject Coin(float x) => Host.Make("Coin").At(x, 0).With<AudioSource>()
            .With<CircleCollider2D>(c => (c.radius, c.isTrigger) = (3, true)).With<CircleCollider2D>(c => c.radius = 0.2f).With<Coin>();
        var near = Coin(2.5f);
        var far = Coin(10);
        // The coin at 2.5 is collected within 0.1 s, while the one at 10 is asserted below never
        // to move.
        Host.Run(0.1f);
        Assert.Equal(1, level.status.gold);
        Assert.True(near.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.2f);
        Assert.True(near == null);
        Assert.Equal(10f, far.transform.position.x);
        // The runs total 6.9 s here and 7.1 s after the next one, bracketing the seven-second
        // lifetime.
        Host.Run(6.6f);
        Assert.True(far != null);
        Host.Run(0.2f);
        Assert.True(far == null);
    }
}
