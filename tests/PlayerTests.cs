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
        Assert.Equal(new[] { 0f, 60f, 120f }, GameObject.FindGameObjectsWithTag("Health").Select(h => h.transform.position.x));
        Assert.Equal(-75f, GameObject.Find("CoinIcon(Clone)").transform.position.y);
        Assert.True(GameObject.Find("CoinIcon(Clone)").transform.parent == level.status.transform);

        level.status.gold = 5;
        level.status.counter = 2;
        Engine.Frame();
        Assert.Equal((" x 005", "Combo x 2", ""), (level.gold.text, level.combo.text, level.fever.text));
        Assert.Equal(new Color(1, 1, 1), level.fever.color);

        level.status.gold = 120;
        level.status.counter = 10;
        Engine.Frame();
        Assert.Equal(" x 120", level.gold.text);
        Assert.Equal("     FEVER MODE", level.fever.text);
        Assert.NotEqual(new Color(1, 1, 1), level.fever.color);

        level.status.GainHealth();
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
        Assert.Equal((" x 042", " "), (level.gold.text, level.combo.text));

        level.status.upgrade_a = true;
        level.status.counter = 19;
        Engine.Frame();
        Assert.Equal("", level.fever.text);
        level.status.counter = 20;
        Engine.Frame();
        Assert.Equal("     FEVER MODE", level.fever.text);
    }
}
