/*
 * Checks the player's HUD, movement, damage, beat-timed shooting and projectile behaviour against
 * one Level at a time. Each test builds a Level, which supplies the player, its status and the
 * shooter, and then changes status fields directly. The test then runs frames or clicks, either on
 * or off the beat, and reads positions, texts, tags and component state. Damage is counted in half
 * hearts: whole hearts carry the Health tag and a half heart carries the HalfHealth tag. Fever
 * starts when the combo counter reaches 10, or 20 with the guitaxe. It tints the HUD text, the
 * trail and the shots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void HudShowsHeartsCoinGoldComboAndFever()
    {
        var level = new Level();
        Engine.Frame();
        // The three starting hearts are spaced 60 apart from x 0.
        Assert.Equal(new[] { 0f, 60f, 120f }, GameObject.FindGameObjectsWithTag("Health").Select(h => h.transform.position.x));
        Assert.Equal(-75f, GameObject.Find("CoinIcon(Clone)").transform.position.y);
        // The coin icon is parented to the status object, so it moves with the HUD.
        Assert.True(GameObject.Find("CoinIcon(Clone)").transform.parent == level.status.transform);

        level.status.gold = 5;
        level.status.counter = 2;
        Engine.Frame();
        // Gold is padded to three digits. A combo of 2 is shown, and fever stays off below 10.
        Assert.Equal((" x 005", "Combo x 2", ""), (level.gold.text, level.combo.text, level.fever.text));
        Assert.Equal(new Color(1, 1, 1), level.fever.color);

        level.status.gold = 120;
        level.status.counter = 10;
        Engine.Frame();
        Assert.Equal(" x 120", level.gold.text);
        Assert.Equal("     FEVER MODE", level.fever.text);
        Assert.NotEqual(new Color(1, 1, 1), level.fever.color);

        level.status.GainHealth();
        // A gained heart is placed 60 past the last one, at x 180.
        Assert.Equal(180f, GameObject.FindGameObjectsWithTag("Health").Last().transform.position.x);
    }

    [Fact]
    public void GoldPadsToThreeDigitsAndTheGuitaxeRaisesTheFeverThreshold()
    {
        var level = new Level();
        Engine.Frame();
        level.status.gold = 42;
        level.status.counter = 1;
        Engine.Frame();
        // A combo of 1 shows a single space instead of a count.
        Assert.Equal((" x 042", " "), (level.gold.text, level.combo.text));

        // With the guitaxe, 19 hits no longer trigger fever, but 20 do.
        level.status.upgrade_a = true;
        level.status.counter = 19;
        Engine.Frame();
        Assert.Equal("", level.fever.text);
        level.status.counter = 20;
        Engine.Frame();
        Assert.Equal("     FEVER MODE", level.fever.text);
    }

    [Fact]
    public void WasdMovesAStepAPhysicsStepFasterInFeverAndFlipsOnlyOnTurning()
    {
        var level = new Level();
        var body = level.player.transform;
        Input.HoldKey(KeyCode.D);
        // Two 0.02-second physics steps move the player 0.3, which is 0.15 per step. Moving right
        // keeps the x scale at 1.
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        Assert.Equal((0.3f, 1f), (body.position.x, body.localScale.x), Host.Close);
        Input.ReleaseKey(KeyCode.D);
        Input.HoldKey(KeyCode.A);
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
        // Two steps left bring x back to 0 and flip the x scale to -1.
        Assert.Equal((0f, -1f), (body.position.x, body.localScale.x), Host.Close);
        Input.ReleaseKey(KeyCode.A);
        Input.HoldKey(KeyCode.W);
        // One step up in fever (counter 10) and one step down outside it (counter 0) leave y at
        // 0.1. The fever step is therefore 0.1 longer than the normal one.
        level.status.counter = 10;
        Engine.Frame(0.02f);
        Input.ReleaseKey(KeyCode.W);
        Input.HoldKey(KeyCode.S);
        level.status.counter = 0;
        Engine.Frame(0.02f);
        Assert.Equal(0.1f, body.position.y, 4);
    }

    [Fact]
    public void AnEnemyTouchKnocksBackTakesHalfAHeartAndBlinksForOneAndAHalfSeconds()
    {
        var level = new Level();
        Engine.Frame();
        // The enemy's body (radius 0.5) is placed 0.8 from the player, close enough to touch
        // within 0.1 s.
        Host.Body("Enemy", "Enemy", 0.5f, false).At(0.8f, 0);
        Host.Run(0.1f);
        // One touch costs half a heart, 3 down to 2.5: two whole hearts and one half heart remain,
        // and the player is pushed left past x -1.
        Assert.Equal(2.5f, level.status.health);
        Assert.Equal((2, 1), (level.Hearts, GameObject.FindGameObjectsWithTag("HalfHealth").Length));
        Assert.True(level.player.transform.position.x < -1);
        var sprite = level.player.GetComponent<SpriteRenderer>();
        float alpha = sprite.color.a;
        // The blink shows as a change in the sprite's alpha from one frame to the next.
        Engine.Frame();
        Assert.NotEqual(alpha, sprite.color.a);
        // After 1.5 seconds, invincibility ends, the sideways velocity is back to 0, and the
        // sprite is fully opaque.
        Host.Run(1.5f);
        Assert.False(level.status.invincible);
        Assert.Equal((0f, 1f), (level.player.GetComponent<Rigidbody2D>().velocity.x, sprite.color.a));
    }

    [Fact]
    public void BulletHellTakesHalfHeartsUntilGameOverAndOnlyABoughtChargedShieldAbsorbsOne()
    {
        var level = new Level();
        Engine.Frame();
        void Hit()
        {
            // Invincibility is cleared before each bullet so every hit counts, even though hits
            // come 0.05 seconds apart.
            level.status.invincible = false;
            Host.Body("BossBullet", "BulletHell", 0.2f, true);
            Host.Run(0.05f);
        }
        // A full shield count is not enough without the shield upgrade, so this first hit still
        // costs half a heart.
        level.status.shieldCount = 10;
        Hit();
        Assert.Equal((2, 1), (level.Hearts, GameObject.FindGameObjectsWithTag("HalfHealth").Length));
        level.status.upgrade_s = true;
        var shield = Host.Make("Shield", "Shield");
        // With the upgrade bought and a Shield-tagged object present, the hit is absorbed. The
        // shield object is destroyed and the count drops to 0, while health stays at 2.5.
        Hit();
        Assert.True(shield == null);
        Assert.Equal((2, 1, 0), (level.Hearts, GameObject.FindGameObjectsWithTag("HalfHealth").Length, level.status.shieldCount));
        // Four more hits take health from 2.5 to 0.5 without any scene change. The fifth reaches 0
        // and loads GameOver.
        for (int i = 0; i < 4; i++)
            Hit();
        Assert.Equal("", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Hit();
        Assert.Equal("GameOver", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AClickOnTheBeatFiresAnArrowTowardTheMouseAndCounts()
    {
        var level = new Level();
        // Aiming at (3, 4) from the origin gives a direction of (0.6, 0.8), which times a speed of
        // 20 is (12, 16).
        level.ClickOnBeat(new Vector2(3, 4));
        var arrow = GameObject.Find("Arrow(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal((12f, 16f), (arrow.velocity.x, arrow.velocity.y), Host.Close);
        // One on-beat hit raises both the combo and the shield count to 1.
        Assert.Equal((1, 1), (level.status.counter, level.status.shieldCount));
        Assert.Equal((3f, 4f), (GameObject.Find("Ring(Clone)").transform.position.x, GameObject.Find("Ring(Clone)").transform.position.y), Host.Close);
        Assert.True(level.player.GetComponent<AudioSource>().isPlaying);
        Assert.True(level.player.GetComponent<Animator>().GetBool("Shoot"));
        Assert.Equal(1f, GameObject.Find("Indicator").GetComponent<CanvasRenderer>().GetAlpha());
        // The trail stays off because a combo of 1 is below fever.
        Assert.False(level.player.GetComponent<TrailRenderer>().enabled);
    }

    [Fact]
    public void AClickOffTheBeatResetsTheComboDropsTheCrossAndPlaysTheMiss()
    {
        var level = new Level();
        Engine.Frame();
        level.status.counter = 5;
        level.ClickOffBeat(new Vector2(-2, 1));
        // A miss resets a combo of 5 to 0, drops a cross at the click point and fires no arrow.
        Assert.Equal(0, level.status.counter);
        Assert.Equal((-2f, 1f), (GameObject.Find("Cross(Clone)").transform.position.x, GameObject.Find("Cross(Clone)").transform.position.y), Host.Close);
        Assert.True(level.shoot.wrong.isPlaying);
        Assert.True(GameObject.Find("Arrow(Clone)") == null);
        Assert.Equal(0f, GameObject.Find("Indicator").GetComponent<CanvasRenderer>().GetAlpha());
    }

    [Fact]
    public void TheBeatWindowOpensOnBothSidesOfEachBeat()
    {
        var level = new Level();
        var seen = new System.Collections.Generic.List<(float, bool)>();
        // Sixty frames of song position are sampled. Each band below leaves a margin around where
        // the window opens or closes, so only clear cases are checked.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            seen.Add((level.shoot.songposition, level.shoot.theBeat));
        }
        Assert.All(seen.Where(s => s.Item1 > 0.02f && s.Item1 < 0.12f), s => Assert.True(s.Item2));
        Assert.All(seen.Where(s => s.Item1 > 0.16f && s.Item1 < 0.5f), s => Assert.False(s.Item2));
        Assert.All(seen.Where(s => s.Item1 > 0.54f && s.Item1 < 0.64f), s => Assert.True(s.Item2));
    }

    [Fact]
    public void ASecondClickWithinRecoverTimeIsIgnored()
    {
        var level = new Level();
        level.ClickOnBeat(new Vector2(3, 4));
        // The second click comes right after the first, within the recover time. It neither raises
        // the combo nor counts as a miss, so no cross appears.
        Host.Click(new Vector2(3, 4));
        Host.Run(0.05f);
        Assert.Equal(1, level.status.counter);
        Assert.True(GameObject.Find("Cross(Clone)") == null);
    }

    [Fact]
    public void TheBaseFiresNodesTenHitsWithTheShieldBoughtGiveAShieldAndFeverColoursTheTrail()
    {
        var level = new Level();
        Engine.Frame();
        (level.status.upgrade_b, level.status.upgrade_s, level.status.shieldCount, level.status.counter) = (true, true, 9, 10);
        level.ClickOnBeat(new Vector2(3, 4));
        // With the base bought, the shot is an ENode instead of an Arrow.
        Assert.True(GameObject.Find("ENode(Clone)") != null);
        Assert.True(GameObject.Find("Arrow(Clone)") == null);
        // The tenth hit attaches a shield to the player, and the Animator's Upgrade value is 2.
        Assert.True(GameObject.Find("Shield(Clone)").transform.parent == level.player.transform);
        Assert.Equal(2, level.player.GetComponent<Animator>().GetInteger("Upgrade"));
        var trail = level.player.GetComponent<TrailRenderer>();
        Assert.True(trail.enabled);
        Assert.NotEqual(new Color(1, 1, 1), trail.startColor);
    }

    [Fact]
    public void TheAimArrowSitsTwoAndAHalfFromTheRabbitTowardTheMouseFacingIt()
    {
        var level = new Level();
        // The rabbit stands at (1, 1). With the mouse at (4, 5), the offset is (3, 4), length 5,
        // so the aim sits at (1, 1) + 2.5 × (0.6, 0.8) = (2.5, 3), turned atan2(4, 3) ≈ 53.13°.
        Host.Make("Aim").AddComponent<ArrowSpin>().Rabbit = level.player.At(1, 1);
        Host.Mouse(new Vector2(4, 5));
        Engine.Frame(0.02f);
        var aim = GameObject.Find("Aim").transform;
        Assert.Equal((2.5f, 3f), (aim.position.x, aim.position.y), Host.Close);
        // Only the z parts of the rotations are compared. The second element of each pair is a
        // constant 0.
        Assert.Equal((Quaternion.Euler(0, 0, 53.1301f).z, 0f), (aim.rotation.z, 0f), Host.Close);
        // With the mouse at (-2, -3), the offset is (-3, -4), which places the aim at (-0.5, -1),
        // turned 180° further to 233.13°.
        Host.Mouse(new Vector2(-2, -3));
        Engine.Frame(0.02f);
        Assert.Equal((-0.5f, -1f), (aim.position.x, aim.position.y), Host.Close);
        Assert.Equal((Quaternion.Euler(0, 0, 233.1301f).z, 0f), (aim.rotation.z, 0f), Host.Close);
    }

    [Fact]
    public void ARingSpawnsUnderTheLordOnEachBeatShrinkingFromEightAndFadingIn()
    {
        var level = new Level();
        var lord = Host.Make("LordOfTheRing");
        // The ring prefab is made from a scene object through Engine.Prefab and is handed to the
        // spawner as its template.
        var ring = Engine.Prefab(Host.Make("BeatRing", "BeatRing").With<LineRenderer>().With<DrawRings>());
        Host.Make("RingSpawner").AddComponent<SpawnRings>().theRing = ring;
        // The test waits for the first beat's ring, then lets it age 0.2 seconds before measuring.
        Host.RunUntil(() => GameObject.FindWithTag("BeatRing") != null);
        Host.Run(0.2f);
        var first = GameObject.FindWithTag("BeatRing");
        Assert.True(first.transform.parent == lord.transform);
        var line = first.GetComponent<LineRenderer>();
        // The circle has 360 points, one per degree. Point 0 lies on the y axis and point 90 on
        // the x axis at the same radius.
        Assert.Equal(360, line.positionCount);
        float radius = line.GetPosition(0).y;
        // Starting from 8, the radius has shrunk to between 7 and 7.95, and the alpha has only
        // begun to rise.
        Assert.InRange(radius, 7f, 7.95f);
        Assert.Equal((radius, 0f), (line.GetPosition(90).x, line.GetPosition(90).y), Host.Close);
        Assert.InRange(line.startColor.a, 0.01f, 0.2f);
        Host.Run(0.6f);
        // Another 0.6 seconds brings a second ring.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("BeatRing").Length);
    }

    [Fact]
    public void AnArrowDiesOnAnEnemyAndANodeShrinksOnTheFirstTouchAndDiesOnTheSecond()
    {
        var level = new Level();
        var node = level.shoot.ENode.GetComponent<EnhancedNode>();
        (node.small, node.BIG) = (new Sprite(), new Sprite());
        Engine.Frame();
        var arrow = Object.Instantiate(level.shoot.Arrow, new Vector3(5, 0, 0), Quaternion.identity);
        var shot = Object.Instantiate(node, new Vector3(-5, 0, 0), Quaternion.identity);
        Host.Body("Enemy", "Enemy", 0.5f, false).At(5, 0);
        var first = Host.Body("Enemy", "Enemy", 0.5f, false).At(-5, 0);
        Host.Run(0.05f);
        Assert.True(arrow == null);
        Assert.True(shot.GetComponent<SpriteRenderer>().sprite == node.small);
        // The first enemy is destroyed and a new one is placed at the same point, so the node gets
        // a fresh touch.
        Object.Destroy(first);
        Host.Body("Enemy", "Enemy", 0.5f, false).At(-5, 0);
        Host.Run(0.05f);
        Assert.True(shot == null);
    }

    [Fact]
    public void ShotsTakeTheRainbowInFeverAndGoAfterSevenSeconds()
    {
        var level = new Level();
        Engine.Frame();
        var arrow = Object.Instantiate(level.shoot.Arrow, new Vector3(5, 0, 0), Quaternion.identity);
        var node = Object.Instantiate(level.shoot.ENode, new Vector3(-5, 0, 0), Quaternion.identity);
        // The counter is set to 10 after the shots exist, so fever colours shots that are already
        // in flight.
        level.status.counter = 10;
        Engine.Frame();
        Assert.NotEqual(new Color(1, 1, 1), arrow.GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(new Color(1, 1, 1), node.GetComponent<SpriteRenderer>().color);
        // Both shots survive 6.9 seconds and are gone at 7.
        Host.Run(6.9f);
        Assert.True(arrow != null && node != null);
        Host.Run(0.1f);
        Assert.True(arrow == null && node == null);
    }
}
