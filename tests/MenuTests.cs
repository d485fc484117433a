/*
 * Drives the menu, shop, cutscene and utility components through the test host, checking each
 * one's visible effect after simulated clicks, frames and elapsed time. Each test first builds a
 * scene from bare game objects and wires the component fields by hand. It then runs a frame so the
 * components start before any input arrives. The Shop helper builds the four shop items against a
 * fresh Level, so purchase and hover tests share one layout: index 0 is the base, 1 the guitaxe, 2
 * HP and 3 the shield.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The Image is added before the Button, so every button built here has a graphic.
    /// </summary>
    static Button MakeButton(string name) => Host.Make(name).With<Image>().AddComponent<Button>();

    [Fact]
    public void PauseFreezesTimePlayResumesAndRestartLoadsStart()
    {
        // Clears the engine so the scene loads below start from an empty world.
        Engine.Clear();
        SceneManager.LoadScene("Level1");
        Engine.Frame();
        Button pause = MakeButton("Pause"), play = MakeButton("Play"), restart = MakeButton("Restart");
        Host.Make("PauseMenu")
            .With<Pause>(p => (p.pauseButton, p.playButton) = (pause, play))
            .With<Play>(p => (p.pauseButton, p.playButton) = (pause, play))
            .With<Restart>(r => (r.pauseButton, r.playButton, r.restartButton) = (pause, play, restart));
        // The play button starts hidden, so the first assertion shows that pausing is what reveals
        // it.
        play.gameObject.SetActive(false);
        Engine.Frame();

        // Pausing stops time at a scale of 0 and swaps which of the two buttons is visible.
        pause.onClick.Invoke();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal((false, true), (pause.gameObject.activeSelf, play.gameObject.activeSelf));

        // Resuming returns the scale to 1 and leaves the active scene as Level1.
        play.onClick.Invoke();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((true, false), (pause.gameObject.activeSelf, play.gameObject.activeSelf));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        // Restart is pressed while paused, and the time scale must already be back to 1 before the
        // next frame. The Start scene only becomes active after that frame.
        pause.onClick.Invoke();
        restart.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Engine.Frame();
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }

    /// <summary>The shop's four items, each with its buy button, gray cover and instruction text.</summary>
    sealed class Shop
    {
        /// <summary>
        /// Each Shop gets its own Level, whose status holds the gold, the upgrade flags and the
        /// shield count that the purchases change.
        /// </summary>
        public readonly Level level = new Level();
        /// <summary>
        /// The till is found by this exact object name, with its spelling as written.
        /// </summary>
        public readonly AudioSource till;
        public readonly Button[] buttons = new Button[4];
        public readonly GameObject[] grays = new GameObject[4];
        public readonly Text[] texts = new Text[4];

        public Shop(int gold)
        {
            // This frame runs before the gold is assigned.
            Engine.Frame();
            level.status.gold = gold;
            till = Host.Make("AUdioManager").AddComponent<AudioSource>();
            for (int i = 0; i < 4; i++)
            {
                buttons[i] = MakeButton("Buy");
                grays[i] = Host.Make("Gray");
                grays[i].SetActive(false);
                texts[i] = Host.Make("Instruction").AddComponent<Text>();
            }
            // The Info and Click components take the instruction as a GameObject, so the Text
            // components are turned into their objects here.
            var (b, g, t) = (buttons, grays, texts.Select(x => x.gameObject).ToArray());
            Host.Make("Base").With<BaseInfo>(i => (i.instruction, i.grayButton) = (t[0], g[0])).With<ClickBase>(c => (c.button, c.grayButton, c.instruction) = (b[0], g[0], t[0]));
            Host.Make("Guitaxe").With<GuitaxeInfo>(i => (i.instruction, i.grayButton) = (t[1], g[1])).With<ClickGuitaxe>(c => (c.button, c.grayButton, c.instruction) = (b[1], g[1], t[1]));
            // The HP and Shield click components name their cover field greyButton, unlike the
            // base and guitaxe ones.
            Host.Make("HP").With<HPInfo>(i => (i.instruction, i.grayButton) = (t[2], g[2])).With<ClickHP>(c => (c.button, c.greyButton, c.instruction) = (b[2], g[2], t[2]));
            Host.Make("Shield").With<ShieldInfo>(i => (i.instruction, i.grayButton) = (t[3], g[3])).With<ClickShield>(c => (c.button, c.greyButton, c.instruction) = (b[3], g[3], t[3]));
            // This frame lets every item's components start with their buttons, covers and texts
            // wired.
            Engine.Frame();
        }
    }

    [Fact]
    public void EachPurchaseTakesItsPricePlaysTheTillAndSetsItsUpgrade()
    {
        // With 200 gold, all four items can be bought in turn: 200 − 45 − 30 − 10 − 20 leaves 95.
        // This shows that the base costs 45, the guitaxe 30, HP 10 and the shield 20.
        var shop = new Shop(200);
        // The shield count is set to 7 so the shield purchase can be seen resetting it to 0.
        shop.level.status.shieldCount = 7;
        foreach (var button in shop.buttons)
            button.onClick.Invoke();
        var status = shop.level.status;
        Assert.Equal(200 - 45 - 30 - 10 - 20, status.gold);
        Assert.Equal((true, true, true, 0), (status.upgrade_b, status.upgrade_a, status.upgrade_s, status.shieldCount));
        // Buying HP raises the hearts from the starting three to 4.
        Assert.Equal(4, shop.level.Hearts);
        Assert.True(shop.till.isPlaying);
        // After buying, the covers of the base, guitaxe and shield show. HP's cover stays hidden.
        Assert.Equal(new[] { true, true, false, true }, shop.grays.Select(g => g.activeSelf));
        Assert.All(shop.texts, t => Assert.Equal("Thank you for purchasing! Need something more?", t.text));
    }

    [Fact]
    public void HoveringShowsEachItemsTextAndShortGoldGraysItsButton()
    {
        // With 25 gold, only the base (45) and the guitaxe (30) are too dear, so only their covers
        // show. HP (10) and the shield (20) stay uncovered.
        var shop = new Shop(25);
        Assert.Equal(new[] { true, true, false, false }, shop.grays.Select(g => g.activeSelf));
        Assert.All(shop.texts, t => Assert.Null(t.text));
        // The pointer is moved to three positions at y 300, one frame each. After that, every
        // item's text must be filled in. Each text is checked by its first two words.
        foreach (float x in new[] { 650f, 490f, 300f })
        {
            Input.mousePosition = new Vector3(x, 300, 0);
            Engine.Frame();
        }
        Assert.Equal(new[] { "This base", "The guitaxe", "Restore one", "A magical" }, shop.texts.Select(t => string.Join(" ", t.text.Split(' ').Take(2))));
    }

    [Fact]
    public void ContinueLeavesTheShopToLevel2AfterLevel1ElseLevel3()
    {
        // The same Level is kept across both passes, so the second click sees the scene change
        // made by the first.
        var level = new Level();
        foreach (var next in new[] { "Level2", "Level3" })
        {
            // A fresh till object is made on each pass because the click destroys it.
            var till = Host.Make("AUdioManager");
            var button = MakeButton("Continue");
            Host.Make("Leave").AddComponent<ClickLeave>().Continue = button;
            Engine.Frame();
            button.onClick.Invoke();
            Engine.Frame();
            Assert.True(till == null);
            Assert.Equal(next, SceneManager.GetActiveScene().name);
        }
        // After the trip to Level2 and then Level3, the recorded previous level is 3.
        Assert.Equal(3, level.status.previouslv);
    }

    [Fact]
    public void EachMenuButtonLoadsItsSceneOrQuits()
    {
        Engine.Clear();
        // This audio object is kept across loads. It should outlive the four plain scene changes
        // and be destroyed only by ClickRestart.
        var audio = Host.Make("AUdioManager");
        Object.DontDestroyOnLoad(audio);
        // Wires one button to a fresh menu component, runs a frame so it starts, clicks it, and
        // checks the scene active after one more frame.
        void Check(string scene, System.Action<GameObject, Button> wire)
        {
            var button = MakeButton("Button");
            wire(Host.Make("Menu"), button);
            Engine.Frame();
            button.onClick.Invoke();
            Engine.Frame();
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        Check("Level1", (o, b) => o.AddComponent<StartGame>().start = b);
        Check("Start", (o, b) => o.AddComponent<ToStart>().restartButton = b);
        Check("Shop1", (o, b) => o.AddComponent<TurnPageTo1>().Continue = b);
        Check("Shop2", (o, b) => o.AddComponent<TurnPageTo2>().Continue = b);
        Assert.True(audio != null);
        Check("Level1", (o, b) => o.AddComponent<ClickRestart>().Restart = b);
        Assert.True(audio == null);
        // QuitGame leaves Level1 active and stops the engine instead of loading a scene.
        Check("Level1", (o, b) => o.AddComponent<QuitGame>().Quit = b);
        Assert.False(Engine.running);
    }

    [Fact]
    public void EachClickTurnsExactlyOneStoryPagePlayingItsSoundAndTheLastShowsTheButton()
    {
        Engine.Clear();
        // The main camera carries its own AudioSource, which must be playing once the cutscenes
        // finish.
        var camera = Host.Make("Main Camera", "MainCamera").AddComponent<AudioSource>();
        var button = Host.Make("Button").AddComponent<Image>();
        button.enabled = false;
        var sounds = Enumerable.Range(1, 10).Select(i => Host.Make("cutscene" + i).AddComponent<AudioSource>()).ToArray();
        // All ten pages share the cutscene tag, so counting tagged objects shows how many pages
        // are left.
        var pages = Enumerable.Range(1, 10).Select(i => Host.Make("Page", "cutscene")).ToArray();
        pages[0].AddComponent<cutscene1>();
        pages[1].AddComponent<cutscene2>();
        pages[2].AddComponent<cutscene3>();
        pages[3].AddComponent<cutscene4>();
        pages[4].AddComponent<cutscene5>();
        pages[5].AddComponent<cutscene6>();
        pages[6].AddComponent<cutscene7>();
        pages[7].AddComponent<cutscene8>();
        pages[8].AddComponent<cutscene9>();
        pages[9].AddComponent<cutscene10>();
        var image = Host.Make("Image");
        Host.Make("Page").AddComponent<DestroyImage>().Image = image;
        Engine.Frame();
        // Each press must remove exactly one page. The button image is enabled only when the count
        // reaches 0.
        for (int left = 9; left >= 0; left--)
        {
            Input.PressMouseButton(0);
            Engine.Frame();
            Assert.Equal(left, GameObject.FindGameObjectsWithTag("cutscene").Length);
            Assert.Equal(left == 0, button.enabled);
        }
        // Sounds 5 and 10 (indices 4 and 9) are expected to be silent after the run, and the other
        // eight are expected to be playing.
        Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7, 8 }, Enumerable.Range(0, 10).Where(i => sounds[i].isPlaying));
        Assert.True(camera.isPlaying && image != null);
        // The image outlives the cutscenes and is gone once another 0.4 seconds have passed.
        Host.Run(0.4f);
        Assert.True(image == null);
    }

    [Fact]
    public void OneFinishAudioSurvivesAMarkedObjectSurvivesALoadAndASelfDestructionGoesOnTime()
    {
        Engine.Clear();
        // Two objects share the Finish tag. The second copy is destroyed, and the first survives
        // until a scene load.
        var first = Host.Make("Music", "Finish").With<AvoidSpammingAudio>();
        var second = Host.Make("Music", "Finish").With<AvoidSpammingAudio>();
        // With a lifetime of 1 second, the object still exists at 0.95 s and is gone by 1.05 s.
        var timed = Host.Make("Timed").With<SelfDestruction>(s => s.time = 1);
        var kept = Host.Make("Kept").With<DontDestroy>();
        var lost = Host.Make("Lost");
        Host.Run(0.95f);
        Assert.True(first != null && second == null && timed != null);
        Host.Run(0.1f);
        Assert.True(timed == null);
        // Loading Level2 removes the unmarked object and the surviving Finish object. Only the
        // object marked with DontDestroy survives.
        SceneManager.LoadScene("Level2");
        Engine.Frame();
        Assert.True(kept != null && first == null && lost == null);
    }

    [Fact]
    public void HoldingUpOrDownSpinsTheWheelAndSetsTheClampedMotionAmount()
    {
        Engine.Clear();
        var blur = Host.Make("MotionVectors").AddComponent<Renderer>();
        blur.material = new Material(new Shader("MotionVectors"));
        // The wheel has an acceleration of 10. The blur renderer's material receives the motion
        // amount through _MotionAmount.
        var wheel = Host.Make("Wheel").With<Rigidbody>().With<ExampleWheelController>(w => (w.acceleration, w.motionVectorRenderer) = (10, blur));
        int motion = Shader.PropertyToID("_MotionAmount");
        Input.HoldKey(KeyCode.UpArrow);
        Engine.Frame();
        // One frame of holding Up sets the motion amount to 0.1.
        Assert.Equal(0.1f, blur.material.GetFloat(motion), 4);
        Host.Run(0.5f);
        // After half a second, the angular velocity about x reaches -100, while the motion amount
        // is held at 0.25.
        Assert.Equal((-100f, 0.25f), (wheel.GetComponent<Rigidbody>().angularVelocity.x, blur.material.GetFloat(motion)), Host.Close);
        Input.ReleaseKey(KeyCode.UpArrow);
        Input.HoldKey(KeyCode.DownArrow);
        Host.Run(0.5f);
        // Holding Down drives the amount to the opposite limit, -0.25.
        Assert.Equal(-0.25f, blur.material.GetFloat(motion), 4);
    }

    [Fact]
    public void MaterialFactoryCachesOneMaterialAShaderThrowsOnAnUnknownOneAndDisposeDestroysThem()
    {
        Engine.Clear();
        // The shader must exist before the factory can find it. Bloom is created only after the
        // lookup that is meant to throw.
        new Shader("Hidden/Post FX/Uber Shader");
        var factory = new MaterialFactory();
        var material = factory.Get("Hidden/Post FX/Uber Shader");
        // The material name is "PostFX - " followed by the last part of the shader path, and the
        // material is marked DontSave.
        Assert.Equal(("PostFX - Uber Shader", HideFlags.DontSave), (material.name, material.hideFlags));
        Assert.Same(material, factory.Get("Hidden/Post FX/Uber Shader"));
        Assert.Throws<System.ArgumentException>(() => factory.Get("Bloom"));
        new Shader("Bloom");
        Assert.Equal("PostFX - Bloom", factory.Get("Bloom").name);
        // Dispose destroys the cached materials, which report null after the next frame. It also
        // empties the cache, so the next Get builds a new material.
        factory.Dispose();
        Engine.Frame();
        Assert.True(material == null);
        var fresh = factory.Get("Hidden/Post FX/Uber Shader");
        Assert.True(fresh != null && !ReferenceEquals(fresh, material));
    }
}
