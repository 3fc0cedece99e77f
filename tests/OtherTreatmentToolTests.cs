/*
 * Plays the treatment scene's later tools and its side tools from start to finish. Each test
 * builds a fresh scene through Scene, adds the targets as tagged trigger boxes, attaches the tool
 * script with its parents and effects, then drives it with Drag and DropAt while Engine advances
 * time. Results are read back from the fields Scene fills: the SoundController's named sources,
 * the manager's currentSelectedTool and the pulses on its bottomTools. A tool counts as handed on
 * when it is back on the tray at its rest point, the manager's number has gone up by one and the
 * new slot's pulse runs. Scene must run first in every test, since every helper and assertion
 * reads what it sets up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The treatment scene's other tools, played by dragging them as the scene's event triggers do.
// The canvas is scaled as a 1920x1080 screen-space canvas on this 1280x720 screen: one canvas unit
// is 1/108 world unit, and the canvas point (x, y) lies under the mouse at (640 + x/1.5, 360 + y/1.5).
public class OtherTreatmentToolTests : GameTest
{
    /// <summary>
    /// Tests tell which sound a step started by checking which of this controller's named sources
    /// is playing.
    /// </summary>
    SoundController sounds;
    /// <summary>
    /// The manager the tools report to; currentSelectedTool and the bottomTools pulses are read to
    /// see a hand-on.
    /// </summary>
    GameplayMainManager manager;
    /// <summary>
    /// Everything hangs under canvas; station is the tray the tools rest on and must come back to,
    /// and moveable is passed to each tool as its moveableParent.
    /// </summary>
    GameObject canvas, station, moveable;

    /// <summary>Camera, sounds on, ads, the canvas with the tray (station) and the mouth (moveable), and the manager at the given tool.</summary>
    void Scene(int tool)
    {
        // Ads and the sound controller are made first, and effects are switched on, so the
        // isPlaying checks can succeed.
        sounds = Sounds();
        Ads();
        MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        canvas = Make("Canvas");
        // The scale must match the mouse mapping used by Drag and DropAt; any other scale moves
        // every target away from the mouse points the tests use.
        canvas.transform.localScale = Vector3.one / 108f;
        station = Make("Tray", canvas);
        moveable = Make("Mouth", canvas);
        manager = Add<GameplayMainManager>(Make("GameplayMainManager"), m =>
        {
            // The tool under test is made current inside the setup, before the first Engine step
            // runs the manager.
            m.currentSelectedTool = tool;
            m.character1 = Make("Character1", active: false);
            // Fourteen slots, indices 0 to 13, cover every tool number used here. Each gets a
            // disabled PingPong TweenScale, so an enabled one marks the slot being offered.
            m.bottomTools = Enumerable.Range(0, 14).Select(i => Make("BottomTool" + i, station)).ToArray();
            foreach (GameObject slot in m.bottomTools) Add<TweenScale>(slot, pulse => { pulse.enabled = false; pulse.style = UITweener.Style.PingPong; });
        });
    }

    /// <summary>
    /// A 100x100 box in local units, which under the canvas is 100/108 of a world unit across.
    /// Targets pass trigger true, while tools keep a solid box.
    /// </summary>
    static BoxCollider2D Collider(GameObject go, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(100, 100);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Sets the local, canvas-space position, so x and y are in the same units as the canvas points
    /// given to Drag.
    /// </summary>
    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A tool resting on the tray (or parent) at (x, y): image, collider and pulse.</summary>
    GameObject Tool(string name, float x, float y, GameObject parent = null)
    {
        // Tools default to the station so they start on the tray. The PingPong pulse is added so
        // that the hand-on checks can read whether it runs.
        GameObject tool = At(Make(name, parent ?? station), x, y);
        tool.AddComponent<Image>();
        Collider(tool);
        tool.AddComponent<TweenScale>().style = UITweener.Style.PingPong;
        return tool;
    }

    /// <summary>A spot the tools are dragged onto, with a trigger collider.</summary>
    GameObject Spot(string name, string tag, float x, float y, GameObject parent = null)
    {
        // Spots default to the canvas root. The tag is the only thing that tells one kind of
        // target from another here.
        GameObject spot = At(Make(name, parent ?? canvas), x, y);
        spot.tag = tag;
        Collider(spot, true);
        return spot;
    }

    /// <summary>Finger down on the tool and dragged to the canvas point (x, y); one frame there.</summary>
    static void Drag(GameObject tool, float x, float y)
    {
        // The mouse is placed before the messages so each handler reads the target point; for
        // example canvas (150, 200) becomes mouse (740, 493.3). The messages follow a real press,
        // start and move, and the single step lets physics report the overlap at the new place.
        Input.SetMouse(640 + x / 1.5f, 360 + y / 1.5f);
        tool.SendMessage("ObjectPointerDown");
        tool.SendMessage("ObjectBeginDrag");
        tool.SendMessage("ObjectDrag");
        Engine.Step();
    }

    /// <summary>The held tool dragged on to (x, y), then the finger lifted.</summary>
    static void DropAt(GameObject tool, float x, float y)
    {
        // One frame runs at the drop point before the release, so the overlap there already exists
        // when ObjectPointerUp arrives. Canvas (-500, 0) becomes mouse (306.7, 360).
        Input.SetMouse(640 + x / 1.5f, 360 + y / 1.5f);
        tool.SendMessage("ObjectDrag");
        Engine.Step();
        tool.SendMessage("ObjectPointerUp");
    }

    /// <summary>
    /// Checks a full hand-on: the tool is a child of the station again at its rest point, the
    /// manager's number equals next, the next slot pulses and the slot before it does not. next
    /// must be at least 1, since slot next - 1 is read.
    /// </summary>
    void AssertBackAndNextTool(GameObject tool, float x, float y, int next)
    {
        Assert.Same(station.transform, tool.transform.parent);
        Assert.Equal(new Vector3(x, y, 0), tool.transform.localPosition);
        Assert.Equal(next, manager.currentSelectedTool);
        Assert.True(manager.bottomTools[next].GetComponent<TweenScale>().enabled);
        Assert.False(manager.bottomTools[next - 1].GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void WoodTweezerCarriesThreeSplintersToTheTrayThenTheNextToolPulses()
    {
        Scene(10);
        // The splinter tray starts at -800 with its slide to -500 not yet played. The three leaves
        // inside start inactive, and one shows for each splinter delivered.
        GameObject tray = At(Make("WoodDirtTray", canvas), -800, 0);
        tray.tag = "WoodTrayCollider";
        Collider(tray, true);
        Add<TweenPosition>(tray, t => { t.enabled = false; t.from = new Vector3(-800, 0, 0); t.to = new Vector3(-500, 0, 0); });
        GameObject[] inTray = Enumerable.Range(1, 3).Select(i => Make("TrayLeaf" + i, tray, false)).ToArray();
        Add<WoodDirtTray>(tray, t => { t.leaf1 = inTray[0]; t.leaf2 = inTray[1]; t.leaf3 = inTray[2]; });
        // Splinter i sits at canvas (150i, 200), so at x 150, 300 and 450, tagged as the wood
        // tweezer's targets.
        GameObject[] splinters = Enumerable.Range(1, 3).Select(i => Spot(i.ToString(), "WoodCollider", 150 * i, 200)).ToArray();
        // The tool rests on the tray at (-600, -300); its three hints sit under one hint parent.
        GameObject hints = Make("Hints", canvas), tool = Tool("TweezerWoodTool", -600, -300);
        Add<TweezerWoodTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.finishParticle = Make("Finish", active: false);
            t.woodDirtTrayGO = tray;
            t.hintParent = hints;
            t.hint1 = Make("Hint1", hints);
            t.hint2 = Make("Hint2", hints);
            t.hint3 = Make("Hint3", hints);
        });
        // One frame lets every script run its start before the first drag.
        Engine.Step();

        for (int i = 1; i <= 3; i++)
        {
            // Picks up splinter i. The one second wait lets the pick-up finish before the tool is
            // carried to -500, the end of the tray's slide.
            Drag(tool, 150 * i, 200);
            Engine.Run(1f);
            DropAt(tool, -500, 0);
            // The matching leaf shows at the moment of the drop, not after a delay.
            Assert.True(inTray[i - 1].activeSelf);
            Engine.Run(1.2f);
        }
        // Extra time for the last delivery's finish effect and the tool's return.
        Engine.Run(4f);

        // A destroyed Unity object converts to false, so this passes only if every splinter was
        // destroyed.
        Assert.All(splinters, s => Assert.False(s));
        Assert.True(sounds._catchingBugs.isPlaying);
        Assert.True(sounds._doneEffect.isPlaying);
        Assert.Equal(new Vector3(-615, 0, 0), tray.transform.localPosition);
        // Tool 10 is finished, so slot 11 must pulse and slot 10 must stop.
        AssertBackAndNextTool(tool, -600, -300, 11);
    }

    [Fact]
    public void BracesCreamGoesOnTwiceEachCreamPopsThenTheNextToolPulses()
    {
        Scene(11);
        var creams = new GameObject[2];
        var hints = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Each cream starts at zero scale, and cream i and hint i are wired to the spot at
            // canvas x 200i.
            creams[i] = Make("Cream" + i, canvas);
            creams[i].transform.localScale = Vector3.zero;
            hints[i] = Make("Hint" + i, canvas);
            // n copies i so each setup keeps its own index even if it runs after the loop has
            // moved on.
            int n = i;
            Add<BracesCreamCollider>(Spot("CreamSpot" + i, "BracesCreamCollider", 200 * i, 0), c => { c.creamImageGO = creams[n]; c.hint = hints[n]; });
        }
        GameObject tool = Tool("BracesCreamTool", -600, -300);
        Add<BracesCreamTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.finishParticle = Make("Finish", active: false);
            t.hintParent1 = Make("HintParent1", canvas);
            t.hintParent2 = Make("HintParent2", canvas);
        });
        Engine.Step();

        Drag(tool, 0, 0);
        // Releasing on the first spot starts the cream sound at once.
        tool.SendMessage("ObjectPointerUp");
        Assert.True(sounds._cream.isPlaying);
        Engine.Run(3.5f);
        // After 3.5 s the first cream is full size, yet the number stays 11: one spot of two does
        // not finish the tool.
        Assert.Equal(Vector3.one, creams[0].transform.localScale);
        Assert.Equal(11, manager.currentSelectedTool);
        Drag(tool, 200, 0);
        tool.SendMessage("ObjectPointerUp");
        // 5.5 s covers the second cream, the tool's return and the hand-on.
        Engine.Run(5.5f);

        Assert.Equal(Vector3.one, creams[1].transform.localScale);
        Assert.All(hints, h => Assert.False(h.activeSelf));
        Assert.True(sounds._doneEffect.isPlaying);
        AssertBackAndNextTool(tool, -600, -300, 12);
    }

    [Fact]
    public void BracesGoOnTwiceStraightenTheTeethAndFinishTheGame()
    {
        Scene(12);
        // The finish pop-up and particle start inactive, so seeing them active proves the game end
        // ran.
        manager.particle = Make("Particle", active: false);
        manager.finalDonePopUp = Make("DonePopUp", active: false);
        var teeth = new GameObject[2];
        var timers = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            teeth[i] = Make("Tooth" + i, canvas);
            // Both teeth start tilted 15 degrees and must end at their correctPos with no
            // rotation.
            teeth[i].transform.localRotation = Quaternion.Euler(0, 0, 15);
            GameObject timerParent = Make("TimerParent" + i, canvas);
            timers[i] = Make("Timer" + i, timerParent, false);
            timers[i].AddComponent<Image>();
            // Each timer starts inactive under its own parent.
            Add<BracesTimer>(timers[i], t => t.parent = timerParent);
            int n = i;
            Add<BracesCollider>(Spot("BracesSpot" + i, "BracesCollider", 200 * i, 0), c =>
            {
                c.bracesCreamGO = Make("Cream", canvas);
                c.bracesCreamGO.AddComponent<Image>();
                c.bracesImageGO = Make("Braces", canvas);
                c.hint = Make("Hint", canvas);
                c.teethToCorrect = teeth[n];
                // Spot n's tooth must move to (50n, -40): (0, -40) for the first and (50, -40) for
                // the second.
                c.correctPos = new Vector3(50 * n, -40, 0);
                c.timer = timers[n];
            });
        }
        GameObject tool = Tool("BracesTool", -600, -300);
        Add<BracesTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.finishParticle = Make("Finish", active: false);
            t.hintParent1 = Make("HintParent1", canvas);
            t.hintParent2 = Make("HintParent2", canvas);
        });
        Engine.Step();

        Drag(tool, 0, 0);
        tool.SendMessage("ObjectPointerUp");
        // The first spot's timer appears at the release.
        Assert.True(timers[0].activeSelf);
        Engine.Run(3f);
        // After the first braces the game is not yet over.
        Assert.False(manager.finalDonePopUp.activeSelf);
        Drag(tool, 200, 0);
        tool.SendMessage("ObjectPointerUp");
        Engine.Run(5f);

        for (int i = 0; i < 2; i++)
        {
            Assert.True(timers[i].activeSelf);
            Assert.Equal(new Vector3(50 * i, -40, 0), teeth[i].transform.localPosition);
            Assert.Equal(Vector3.zero, teeth[i].transform.localRotation.eulerAngles);
        }
        AssertBackAndNextTool(tool, -600, -300, 13);
        Assert.True(manager.finalDonePopUp.activeSelf);
        Assert.True(manager.particle.activeSelf);
        // The finish logs the ad success call, plays the good-job sound and saves the second
        // character's unlock flag.
        Assert.Contains("AdsController.ON_SUCCESS", Engine.log);
        Assert.True(sounds._goodJob.isPlaying);
        Assert.True(MyUtils.GetBool(MyConstants.UNLOCK_CHAR_2));
    }

    [Fact]
    public void WaterSuctionDrainsTheMouthReturnsAndWorksAgainAfterTheWaterRefills()
    {
        // Tool 1 is current, yet the suction tool works, so this test shows the tool does not wait
        // for its turn.
        Scene(1);
        // The same object is both the manager's and the tool's mouth water, so the tool's draining
        // and the manager's refill act on one scale.
        GameObject water = manager.mouthWaterGO = Make("MouthWater", canvas);
        Spot("MouthWaterCollider", "MouthWaterCollider", 0, 0);
        GameObject tool = Tool("WaterMouthTool", -600, -300);
        Add<WaterMouthTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.finishParticle = Make("Finish", active: false);
            t.mouthWaterGO = water;
        });
        Engine.Step();

        Drag(tool, 0, 0);
        tool.SendMessage("ObjectPointerUp");
        Assert.True(sounds._waterSucking.isPlaying);
        // By 7 s the water has shrunk to zero scale.
        Engine.Run(7f);
        Assert.Equal(Vector3.zero, water.transform.localScale);
        // By 12 s the sound has stopped, the tool is no longer selected and it is back at its rest
        // point.
        Engine.Run(5f);
        Assert.False(sounds._waterSucking.isPlaying);
        Assert.False(manager.toolSelected);
        Assert.Equal(new Vector3(-600, -300, 0), tool.transform.localPosition);
        // A further 30 s brings the water back to full scale, after which a new drag works again.
        Engine.Run(30f);
        Assert.Equal(Vector3.one, water.transform.localScale);

        // No release this time: the drag alone must start suction and mark the tool selected.
        Drag(tool, 0, 0);
        Assert.True(sounds._waterSucking.isPlaying);
        Assert.True(manager.toolSelected);
    }

    [Fact]
    public void OxygenMaskGivesOxygenForSevenSecondsReturnsAndWorksAgain()
    {
        Scene(1);
        GameObject oxygen = Make("OxygenParticles", active: false), finish = Make("Finish", active: false);
        // The nose target sits at canvas (0, 200).
        Spot("Nose", "OxygenCylinderCollider", 0, 200);
        GameObject tool = Tool("CylinderOxygenTool", -600, -300);
        Add<CylinderOxygenTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.finishParticle = finish;
            t.oxygenParticles = oxygen;
        });
        Engine.Step();

        Drag(tool, 0, 200);
        tool.SendMessage("ObjectPointerUp");
        // Half a second after the release the oxygen shows and the mask sound plays.
        Engine.Run(0.5f);
        Assert.True(oxygen.activeSelf);
        Assert.True(sounds._oxygenMask.isPlaying);
        // At 7.5 s the oxygen is off and the finish particle is on.
        Engine.Run(7f);
        Assert.False(oxygen.activeSelf);
        Assert.True(finish.activeSelf);
        // At 11.5 s the mask sound has stopped, the done sound plays and the tool is back,
        // unselected.
        Engine.Run(4f);
        Assert.False(sounds._oxygenMask.isPlaying);
        Assert.True(sounds._doneEffect.isPlaying);
        Assert.False(manager.toolSelected);
        Assert.Equal(new Vector3(-600, -300, 0), tool.transform.localPosition);

        // A second use shows the oxygen again, so the mask can be used more than once.
        Drag(tool, 0, 200);
        Engine.Run(0.5f);
        Assert.True(oxygen.activeSelf);
    }

    [Fact]
    public void ThermometerShowsTheTemperatureReturnsAfterNineSecondsThenTheNextToolPulses()
    {
        Scene(2);
        GameObject machine = Make("TemperatureMachine", canvas, false), value = Make("TemperatureValue", canvas, false);
        GameObject forehead = Spot("Forehead", "TemperatureToolCollider", 0, 200);
        GameObject tool = Tool("TemperatureTool", -600, -300);
        Add<TemperatureTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.temperatureMachine = machine;
            t.temperatureValue = value;
            t.finishParticle = Make("Finish", active: false);
            t.hint2 = Make("Hint", canvas);
        });
        Engine.Step();

        Drag(tool, 0, 200);
        // At the release the machine and the value show, and the forehead's box is switched off.
        tool.SendMessage("ObjectPointerUp");
        Assert.True(machine.activeSelf);
        Assert.True(value.activeSelf);
        Assert.False(forehead.GetComponent<BoxCollider2D>().enabled);
        // At 8.5 s the value still shows and the number has not moved. By 11 s the value is gone,
        // the machine sits at (-771, -53) and tool 3 is offered.
        Engine.Run(8.5f);
        Assert.True(value.activeSelf);
        Assert.Equal(2, manager.currentSelectedTool);
        Engine.Run(2.5f);

        Assert.False(value.activeSelf);
        Assert.Equal(new Vector3(-771, -53, 0), machine.transform.localPosition);
        Assert.True(sounds._doneEffect.isPlaying);
        AssertBackAndNextTool(tool, -600, -300, 3);
    }

    [Fact]
    public void ThermometerStaysOnTheTrayOutOfTurnAndReturnsWhenDroppedOffTheForehead()
    {
        // Tool 1 is current, so the thermometer, tool 2, is not yet offered.
        Scene(1);
        GameObject value = Make("TemperatureValue", canvas, false);
        Spot("Forehead", "TemperatureToolCollider", 0, 200);
        GameObject tool = Tool("TemperatureTool", -600, -300);
        Add<TemperatureTool>(tool, t =>
        {
            t.moveableParent = moveable;
            t.stationaryParent = station;
            t.temperatureMachine = Make("TemperatureMachine", canvas, false);
            t.temperatureValue = value;
            t.hint2 = Make("Hint", canvas);
        });
        Engine.Step();

        // A drag out of turn leaves the tool on the tray and shows no reading.
        Drag(tool, 0, 200);
        Assert.Equal(new Vector3(-600, -300, 0), tool.transform.localPosition);
        Assert.False(value.activeSelf);

        // Once offered, the thermometer is dropped at (300, 0), away from the forehead at (0,
        // 200).
        manager.NextTool();
        Drag(tool, 300, 0);
        tool.SendMessage("ObjectPointerUp");
        Engine.Run(0.5f);
        // Within half a second it is back at rest with its box off and its pulse running, and no
        // reading shows.
        Assert.Equal(new Vector3(-600, -300, 0), tool.transform.localPosition);
        Assert.False(tool.GetComponent<BoxCollider2D>().enabled);
        Assert.True(tool.GetComponent<TweenScale>().enabled);
        Assert.False(value.activeSelf);
    }

    [Fact]
    public void TwoMedicinesKillTheirBacteriaThenTheCapsuleStartsTheFilling()
    {
        Scene(9);
        // One medicine target at the canvas centre serves both medicines and the capsule.
        Add<MedicineCollider>(Spot("MedicineCollider", "MedicineCollider", 0, 0));
        // The filling animation starts inactive. The capsule rests at (300, -300), and its script
        // is kept so count can be read.
        GameObject filling = Make("TeethFillingAnim", canvas, false), capsule = Tool("Capsule", 300, -300);
        Capsule counter = Add<Capsule>(capsule, c =>
        {
            c.moveableParent = moveable;
            c.stationaryParent = station;
            c.teethFillingAnimGO = filling;
            c.hint = Make("CapsuleHint", canvas);
        });
        var bacteria = new GameObject[2];
        var medicines = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject germ = bacteria[i] = Make("Bacteria" + i, canvas);
            germ.AddComponent<Animator>();
            germ.AddComponent<TweenScale>();
            germ.AddComponent<TweenRotation>();
            // Medicine i rests at (-600 + 300i, -300): (-600, -300) and (-300, -300).
            medicines[i] = Tool("Medicine" + i, -600 + 300 * i, -300);
            Add<Medicine>(medicines[i], m =>
            {
                m.moveableParent = moveable;
                m.stationaryParent = station;
                m.spriteOfPuchuk = new Sprite();
                m.hint = Make("Hint", canvas);
                m.bacteriaGO = germ;
                m.capsuleGO = capsule;
            });
        }
        Engine.Step();

        for (int i = 0; i < 2; i++)
        {
            // The capsule is tried before each medicine and goes back to (300, -300). The drop
            // point (4, 467) is the same for every item in this test.
            Drag(capsule, 4, 467);
            capsule.SendMessage("ObjectPointerUp");
            Engine.Run(0.5f);
            Assert.Equal(new Vector3(300, -300, 0), capsule.transform.localPosition);
            Drag(medicines[i], 4, 467);
            medicines[i].SendMessage("ObjectPointerUp");
            Assert.True(sounds._medicine.isPlaying);
            // 4.5 s after a medicine's release, its bacterium and the medicine itself are
            // destroyed, and the capsule's count equals the medicines used so far.
            Engine.Run(4.5f);
            Assert.False(bacteria[i]);
            Assert.False(medicines[i]);
            Assert.Equal(i + 1, counter.count);
            Assert.True(sounds._killingGermsPuchuk.isPlaying);
        }
        // Two medicines alone do not start the filling.
        Assert.False(filling.activeSelf);

        // With count 2, the capsule's drop starts the filling within 3 s, and the capsule is
        // destroyed 2.5 s later.
        Drag(capsule, 4, 467);
        capsule.SendMessage("ObjectPointerUp");
        Engine.Run(3f);
        Assert.True(filling.activeSelf);
        Engine.Run(2.5f);
        Assert.False(capsule);
    }

    [Fact]
    public void TappingFourTongueBacteriaKillsThemClosesThePanelThenTheNextToolPulses()
    {
        Scene(7);
        GameObject panel = Make("TongueScreen", canvas), background = Make("BgTongue", canvas);
        // The panel is its own tongueScreenPanel, so closing it hides the object that holds the
        // bacteria.
        Add<TongueScreenManager>(panel, m => { m.bgTongue = background; m.tongueScreenPanel = panel; });
        var killed = new Sprite();
        // Four bacteria, each with a Glow child, an image whose sprite is read for the killed
        // state, an Animator and the two scripts.
        GameObject[] bacteria = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject germ = Make("Bacteria" + i, panel);
            Make("Glow", germ);
            germ.AddComponent<Image>();
            germ.AddComponent<Animator>();
            Add<BacteriaAnimation>(germ);
            Add<TongueBacteria>(germ, b => b.spriteOfPuchukBacteria = killed);
            return germ;
        }).ToArray();
        // Half a second of start-up runs before any tap.
        Engine.Run(0.5f);

        // i / 2 maps i = 0..5 to bacteria 0, 0, 1, 1, 2, 2, leaving the fourth untouched.
        for (int i = 0; i < 6; i++) bacteria[i / 2].SendMessage("ObjectPointerDown"); // each tapped twice
        Engine.Run(1f);
        // One second later the three bacteria tapped twice show the killed sprite, and the fourth
        // does not.
        for (int i = 0; i < 3; i++) Assert.Same(killed, bacteria[i].GetComponent<Image>().sprite);
        Assert.NotSame(killed, bacteria[3].GetComponent<Image>().sprite);
        Assert.True(sounds._killingGermsPuchuk.isPlaying);
        Engine.Run(1f);
        // With one bacterium left, the panel stays open and tool 7 stays current.
        Assert.True(panel.activeSelf);
        Assert.Equal(7, manager.currentSelectedTool);
        // A single tap on the last bacterium is all the test gives before it expects the panel
        // closed and tool 8 offered two seconds later.
        bacteria[3].SendMessage("ObjectPointerDown");
        Engine.Run(2f);

        Assert.False(panel.activeSelf);
        Assert.False(background.activeSelf);
        Assert.Equal(8, manager.currentSelectedTool);
        Assert.True(manager.bottomTools[8].GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void GumInjuryIsNumbedFilledAndSewnInSixStitchesThenToolOneIsOffered()
    {
        Scene(1);
        // Slot 1 carries a TweezerLeafTool; its pulse is what the test reads at the very end.
        GameObject firstSlot = manager.bottomTools[1];
        Add<TweezerLeafTool>(firstSlot, t => t.leafDirtTrayGO = firstSlot);
        GameObject popup = manager.gumInjuryPopup = Make("GumInjuryPopup", canvas, false);
        // The popup grows from zero over 0.5 s through the manager's tween.
        manager._tweenInjuryPopup = Add<TweenScale>(popup, t => { t.from = Vector3.zero; t.duration = 0.5f; });
        manager.bottomToolInjury = Make("BottomToolInjury", canvas, false);

        // The gum target sits at (0, 200), with its hint as a child.
        GameObject gum = Spot("Gum", "FirstToolCollider", 0, 200), hint = Make("Hint", gum);
        Add<InjectionCollider>(gum, c => c.hint = hint);
        GameObject injection = Tool("InjectionTool", -600, -300), injectionImage = Make("InjectionImage", canvas, false);
        injectionImage.AddComponent<Image>();
        Add<FirstTool>(injection, t =>
        {
            t.returningPos = new Vector3(-600, -300, 0);
            t._tweenScale = injection.GetComponent<TweenScale>();
            t._boxCollider2D = injection.GetComponent<BoxCollider2D>();
            t.stationaryParet = station;
            t.firstToolImage = injectionImage;
            // The injection hands on to the manager's object, the gel tool to the sew tool, and
            // the sew tool back to the manager.
            t.nextTool = manager.gameObject;
            t.iconTool = injection.GetComponent<Image>();
            t.moveableTool = Make("Moving", injection).AddComponent<Image>();
        });

        // Inside the popup: the gel target at (0, -100) with its hidden fill, and the sew and gel
        // tools resting on the left.
        GameObject gel = Spot("Gel", "GelCollider", 0, -100, popup), gelFill = Make("GelFill", gel, false);
        GameObject sew = Tool("SewTool", -600, -150, popup), gelTool = Tool("GumFillingTool", -600, 0, popup);
        // Stitch i is at x = -375 + 150i, so at -375, -225, -75, 75, 225 and 375 on y -250. All
        // six start inactive.
        GameObject[] stitches = Enumerable.Range(0, 6).Select(i => Spot("Stitch" + i, "GumStitch", -375 + 150 * i, -250, popup)).ToArray();
        foreach (GameObject stitch in stitches) stitch.SetActive(false);
        Add<GumFillingTool>(gelTool, t =>
        {
            t.returningPos = new Vector3(-600, 0, 0);
            t._tweenScale = gelTool.GetComponent<TweenScale>();
            t._boxCollider2D = gelTool.GetComponent<BoxCollider2D>();
            t.stationaryParet = popup;
            t.imgGel = Make("GelImage", popup).AddComponent<Image>();
            t.finishParticle = Make("Finish", popup, false);
            t.gumParticle = Make("GumParticle", popup, false);
            t.nextTool = sew;
            t.imgOfTool = gelTool.GetComponent<Image>();
            t.movingTool = Make("Moving", gelTool).AddComponent<Image>();
            t.gumUseTool = Make("Using", gelTool).AddComponent<Image>();
        });
        // One cut sprite per stitch; after stitch i, the cut image must show sprite i.
        var cutSprites = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        Image cut = Make("Cut", popup).AddComponent<Image>();
        SewTool sewing = Add<SewTool>(sew, t =>
        {
            t.returningPos = new Vector3(-600, -150, 0);
            t._tweenScale = sew.GetComponent<TweenScale>();
            t._boxCollider2D = sew.GetComponent<BoxCollider2D>();
            t.stationaryParet = popup;
            t.imgCut = cut;
            t.cutSprite = cutSprites;
            t.cutColliders = stitches;
            t.finishParticle = Make("Finish", popup, false);
            t.nextTool = manager.gameObject;
            t.imgofTool = sew.GetComponent<Image>();
            t.AnimTool = Make("Anim", sew).AddComponent<Image>();
        });
        Engine.Step();

        Drag(injection, 0, 200);
        injection.SendMessage("ObjectPointerUp");
        // The gum's hint is destroyed at the release.
        Assert.False(hint);
        // After 6.5 s the injury popup and its tool bar are open.
        Engine.Run(6.5f);
        Assert.True(popup.activeSelf);
        Assert.True(manager.bottomToolInjury.activeSelf);

        Drag(gelTool, 0, -100);
        gelTool.SendMessage("ObjectPointerUp");
        // 5.5 s after the gel drop, the fill shows, the sew tool can move and the first stitch is
        // active.
        Engine.Run(5.5f);
        Assert.True(gelFill.activeSelf);
        Assert.True(sewing.canMove);
        Assert.True(stitches[0].activeSelf);

        for (int i = 0; i < 6; i++)
        {
            // Each stitch is hidden and its cut sprite shown at the release; the next stitch is
            // tried 0.8 s later.
            Drag(sew, -375 + 150 * i, -250);
            sew.SendMessage("ObjectPointerUp");
            Assert.False(stitches[i].activeSelf);
            Assert.Same(cutSprites[i], cut.sprite);
            Engine.Run(0.8f);
        }
        Assert.True(sounds._doneEffect.isPlaying);
        // 3 s after the last stitch the popup and its bar close, and slot 1 pulses again.
        Engine.Run(3f);

        Assert.False(popup.activeSelf);
        Assert.False(manager.bottomToolInjury.activeSelf);
        Assert.True(firstSlot.GetComponent<TweenScale>().enabled);
    }
}
