// The treatment scene ("GameplayCommon"): its manager and tools 1 to 8, used as the scene's
// event triggers call them, the mouse moved so that the stand-in's physics sends the overlaps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TreatmentTests : GameTest
{
    /// <summary>
    /// Tests tell which sound a step started by checking which named source is playing.
    /// </summary>
    SoundController sounds;
    GameplayMainManager manager;
    /// <summary>
    /// stationary is the tool tray every tool rests in; moveable is passed to each tool as its
    /// moveableParent.
    /// </summary>
    GameObject stationary, moveable;

    /// <summary>The scene at the given tool: camera, sounds, ads, the manager with its objects and ten bottom tools, after one frame.</summary>
    void Scene(int tool)
    {
        // Effects are switched on before the controller is made.
        MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
        sounds = Sounds();
        Ads();
        Make("Camera").AddComponent<Camera>().tag = "MainCamera";
        stationary = Make("ToolTray");
        moveable = Make("MoveableParent");
        // Fill gives the manager an inactive object for every GameObject field, so any activeSelf
        // found true was set by the manager.
        manager = Add<GameplayMainManager>(Make("GameplayMainManager"), m =>
        {
            Fill(m);
            // The injury popup's tween is added to the object Fill just made.
            m._tweenInjuryPopup = m.gumInjuryPopup.AddComponent<TweenScale>();
            // Ten slots in the tray, and only the one numbered tool starts pulsing.
            m.bottomTools = Enumerable.Range(0, 10).Select(i => Pulse(Make("BottomTool" + i, stationary), i == tool)).ToArray();
            m.currentSelectedTool = tool;
        });
        // One frame so the manager's start has run before any test step.
        Engine.Step();
    }

    /// <summary>Sets each public GameObject field to an inactive object of its name; a tool's parents are the scene's.</summary>
    void Fill(object script)
    {
        // Only fields declared exactly as GameObject are set; arrays, images and other types keep
        // their values. Each new object is named after its field.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            // The two parent fields get the scene's shared objects, so every tool rests in and
            // moves through the same parents.
            f.SetValue(script, f.Name == "moveableParent" ? moveable : f.Name == "stationaryParent" ? stationary : Make(f.Name, null, false));
        }
    }

    /// <summary>
    /// A PingPong scale tween that runs only when on is true; enabled marks the offered slot.
    /// </summary>
    static GameObject Pulse(GameObject go, bool on)
    {
        TweenScale pulse = go.AddComponent<TweenScale>();
        pulse.style = UITweener.Style.PingPong;
        pulse.enabled = on;
        return go;
    }

    /// <summary>Bottom tool number n at (0, -4) in the tool tray: an image with a trigger collider and its script.</summary>
    T Tool<T>(int n, string name, Action<T> setup = null) where T : Component
    {
        // The tool replaces slot n, sits at world (0, -4) in the tray and pulses only if n is
        // current. Fill runs before setup, so setup can replace any object Fill made.
        GameObject go = Pulse(Spot(name, "Untagged", 0, -4, stationary), n == manager.currentSelectedTool);
        manager.bottomTools[n] = go;
        return Add<T>(go, t => { Fill(t); setup?.Invoke(t); });
    }

    /// <summary>An image at world point x, y with a trigger box collider, tagged as the scripts compare.</summary>
    static GameObject Spot(string name, string tag, float x, float y, GameObject parent = null)
    {
        // The position is set in world space, so x and y are the same units Mouse takes.
        GameObject go = Make(name, parent);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Image>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>A tray at (-8, 0) whose slide-in to (-4, 0) has not played yet.</summary>
    static GameObject Tray(string tag)
    {
        // With no parent, the tray's local position equals its world (-8, 0), which becomes the
        // slide's start.
        GameObject tray = Spot("Tray", tag, -8, 0);
        TweenPosition slide = tray.AddComponent<TweenPosition>();
        slide.enabled = false;
        slide.from = tray.transform.localPosition;
        slide.to = new Vector3(-4, 0, 0);
        return tray;
    }

    /// <summary>
    /// One world unit is 72 pixels around the screen centre (640, 360): (-4, 0) becomes (352, 360)
    /// and (2, 2) becomes (784, 504).
    /// </summary>
    static void Mouse(float x, float y) { Input.SetMouse(640 + 72 * x, 360 + 72 * y); }

    /// <summary>The mouse moved to world point x, y while dragging go, then one frame.</summary>
    static void DragTo(GameObject go, float x, float y, string drag = "ObjectDrag")
    {
        // drag can be renamed for scripts that take other message names, as the shelf items do.
        Mouse(x, y);
        go.SendMessage(drag);
        Engine.Step();
    }

    /// <summary>A drag begun on go and moved to world point x, y, then one frame.</summary>
    static void Drag(GameObject go, float x, float y, string begin = "ObjectBeginDrag", string drag = "ObjectDrag")
    {
        // The mouse starts on the object's own world position, so the drag begins over it before
        // it moves to the target.
        Mouse(go.transform.position.x, go.transform.position.y);
        go.SendMessage(begin);
        DragTo(go, x, y, drag);
    }

    void AssertHandedOnFrom(Component tool, int number)
    {
        // Hand-on from tool number: back in the tray at (0, -4), done sound playing, manager at
        // number + 1, own pulse stopped and the next slot's pulse running.
        Assert.Equal(stationary.transform, tool.transform.parent);
        Assert.Equal(new Vector3(0, -4, 0), tool.transform.localPosition);
        Assert.True(sounds._doneEffect.isPlaying);
        Assert.Equal(number + 1, manager.currentSelectedTool);
        Assert.False(tool.GetComponent<TweenScale>().enabled);
        Assert.True(manager.bottomTools[number + 1].GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void ManagerShowsTheCharacterMovesThePulseSwitchesBarsFinishesAndGoesBackToSelection()
    {
        // Character 2 is chosen before the scene, so the manager's start shows character2 and
        // hides character1.
        MyConstants.CHARACTER_INT = 2;
        // A fade image made before the scene; DoneButtonMethod must bring it to full alpha.
        Image fade = Add<Fade>(Make("Fade"), f => f.gameObject.AddComponent<Image>()).GetComponent<Image>();
        Scene(1);
        Assert.True(manager.character2.activeSelf);
        Assert.False(manager.character1.activeSelf);
        // The mid-scene banner request is read from the engine log.
        Assert.Contains("AdsController.SHOW_BANNER_MIDSCENE1", Engine.log);

        // NextTool moves the pulse from slot 1 to slot 2 and makes slot 2 the tray's last child.
        manager.NextTool();
        Assert.False(manager.bottomTools[1].GetComponent<TweenScale>().enabled);
        Assert.True(manager.bottomTools[2].GetComponent<TweenScale>().enabled);
        Assert.Same(manager.bottomTools[2].transform, stationary.transform.GetChild(stationary.transform.childCount - 1));

        manager.EnableGumInjuryPopup();
        Assert.True(manager.gumInjuryPopup.activeSelf && manager.bottomToolInjury.activeSelf);
        manager.DisableGumInjuryPopup();
        Engine.Run(1.1f);
        Assert.False(manager.gumInjuryPopup.activeSelf || manager.bottomToolInjury.activeSelf);

        manager.bar1.SetActive(true);
        // The first TeethFilligComplete leaves bar1 up; only the second call swaps it for barNew.
        manager.TeethFilligComplete();
        Assert.True(manager.bar1.activeSelf);
        manager.TeethFilligComplete();
        Assert.True(manager.barNew.activeSelf && !manager.bar1.activeSelf);
        manager.BarNewCompleted();
        Assert.True(manager.bar2.activeSelf && !manager.barNew.activeSelf);
        manager.ActivateBar3();
        Assert.True(manager.bar3.activeSelf && !manager.bar2.activeSelf);

        manager.mouthWaterGO.SetActive(true);
        manager.mouthWaterGO.transform.localScale = Vector3.zero;
        // The refill waits: at 9.9 s the water is still at zero scale, and by 30.1 s it is full.
        manager.ResetMouthWater();
        Engine.Run(9.9f);
        Assert.Equal(Vector3.zero, manager.mouthWaterGO.transform.localScale);
        Engine.Run(20.2f);
        Assert.Equal(Vector3.one, manager.mouthWaterGO.transform.localScale);

        // With character 2 chosen, the finish sets UNLOCK_CHAR_3.
        manager.GameFinished();
        Assert.True(manager.particle.activeSelf && manager.finalDonePopUp.activeSelf);
        Assert.Contains("AdsController.ON_SUCCESS", Engine.log);
        Assert.True(sounds._goodJob.isPlaying);
        Assert.True(MyUtils.GetBool(MyConstants.UNLOCK_CHAR_3));

        // Done shows the loading object and hides the banner. The fade is opaque at 2.4 s, and
        // SelectionScreen is the active scene by 2.6 s.
        manager.DoneButtonMethod();
        Assert.True(manager.loadingGO.activeSelf);
        Assert.Contains("AdsController.hideBanner", Engine.log);
        Engine.Run(2.4f);
        Assert.True(fade.enabled);
        Assert.Equal(1f, fade.canvasRenderer.GetAlpha());
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("SelectionScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LeafTweezerCarriesThreeLeavesToTheTrayThenReturnsAndHandsOn()
    {
        Scene(1);
        // Three leaves at world x 2, 4 and 6.
        GameObject[] leaves = { Spot("1", "LeafCollider", 2, 0), Spot("2", "LeafCollider", 4, 0), Spot("3", "LeafCollider", 6, 0) };
        // Tray at (-8, 0) with its slide to (-4, 0) waiting; its WoodDirtTray leaves come from
        // Fill as inactive objects.
        GameObject tray = Tray("LeafTrayCollider");
        WoodDirtTray trayLeaves = Add<WoodDirtTray>(tray, Fill);
        TweezerLeafTool tool = Tool<TweezerLeafTool>(1, "TweezerLeafTool", t => t.leafDirtTrayGO = tray);
        // The injury popup is closed, and its 1.1 s close runs out before the leaves are picked.
        manager.DisableGumInjuryPopup();
        Engine.Run(1.1f);

        foreach (GameObject leaf in leaves)
        {
            // Picking a leaf destroys it at once; Unity's == null is true for a destroyed object.
            Drag(tool.gameObject, leaf.transform.position.x, 0);
            Assert.True(leaf == null);
            Engine.Run(1f);
            // After 1 s the tool is moved to (-4, 0), where the tray's slide ends, and 1.3 s more
            // lets the delivery finish.
            DragTo(tool.gameObject, -4, 0);
            Engine.Run(1.3f);
        }
        // Each of the three leaves delivered shows in the tray, and the finish particle is on
        // until the next 3 s pass.
        Assert.True(trayLeaves.leaf1.activeSelf && trayLeaves.leaf2.activeSelf && trayLeaves.leaf3.activeSelf);
        Assert.True(tool.finishParticle.activeSelf);
        Engine.Run(3f);
        Assert.False(tool.finishParticle.activeSelf);
        Assert.Equal(new Vector3(-615, 0, 0), tray.transform.localPosition);
        AssertHandedOnFrom(tool, 1);
    }

    [Fact]
    public void BlackDirtGoesToItsTrayThenTheToolReturnsAndTheTeethTrayAppears()
    {
        // The tool under test is number 2.
        Scene(2);
        GameObject dirt = Spot("BlackDirt", "BlackDirtCollider", 2, 0);
        GameObject tray = Tray("BlackDirtTrayCollider");
        BlackDirtTray trayDirt = Add<BlackDirtTray>(tray, Fill);
        PlasBlackDirtTool tool = Tool<PlasBlackDirtTool>(2, "PlasBlackDirtTool", t => t.blackDirtTrayGO = tray);
        Engine.Step();

        // The dirt is destroyed as soon as the tool reaches it.
        Drag(tool.gameObject, 2, 0);
        Assert.True(dirt == null);
        Engine.Run(1f);
        // The dirt shows in the tray at the moment the tool arrives.
        DragTo(tool.gameObject, -4, 0);
        Assert.True(trayDirt.dirt.activeSelf);
        // 3.3 s later the teeth tray shows, the tool is home and the done sound plays; the tool
        // number is not read here.
        Engine.Run(3.3f);
        Assert.True(tool.teethTray.activeSelf);
        Assert.Equal(new Vector3(0, -4, 0), tool.transform.localPosition);
        Assert.Equal(new Vector3(-615, 0, 0), tray.transform.localPosition);
        Assert.True(sounds._doneEffect.isPlaying);
    }

    [Fact]
    public void ToothDroppedOnItsSlotStaysAndHandsOnDroppedElsewhereItReturns()
    {
        Scene(2);
        // The tooth rests at (0, -2); the slot at (3, 0) has its image hidden.
        GameObject tooth = Spot("5Teeth", "Untagged", 0, -2);
        Add<TeethAttachBack>(tooth);
        GameObject slot = Spot("Slot", "TeethAttach", 3, 0);
        slot.GetComponent<Image>().enabled = false;
        GameObject tray = Add<TeethAttach>(slot, a => a.tray = Make("TeethTray")).tray;
        Engine.Step();

        // Released at (-3, 0), off the slot, the tooth goes back to (0, -2) within 0.3 s.
        Drag(tooth, -3, 0);
        tooth.SendMessage("ObjectPointerUp");
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(0, -2, 0), tooth.transform.localPosition);

        // Released on the slot, the tooth image hides and the slot image shows. At 0.14 s the slot
        // is scaled past 1.1; by 1.94 s the tooth sits at x 3, the slot is back to scale 1, the
        // tray rests at -615 and tool 3 is current.
        Drag(tooth, 3, 0);
        tooth.SendMessage("ObjectPointerUp");
        Assert.False(tooth.GetComponent<Image>().enabled);
        Assert.True(slot.GetComponent<Image>().enabled);
        Engine.Run(0.14f);
        Assert.True(slot.transform.localScale.x > 1.1f);
        Engine.Run(1.8f);
        Assert.Equal(3f, tooth.transform.position.x, 3);
        Assert.Equal(Vector3.one, slot.transform.localScale);
        Assert.Equal(new Vector3(-615, 0, 0), tray.transform.localPosition);
        Assert.Equal(3, manager.currentSelectedTool);
    }

    [Fact]
    public void BrushOpensThePasteThenCleansFourYellowTeethAndHandsOn()
    {
        Scene(3);
        TeethBrushTool brush = Tool<TeethBrushTool>(3, "TeethBrush");
        // The brush gets its own tag in place of the one Tool gave it.
        brush.tag = "TeethBrush";
        // Four yellow teeth at world x 2, 4, 6 and 8, each told which object is the brush.
        GameObject[] teeth = Enumerable.Range(1, 4).Select(i => Spot("Yellow" + i, "TeethYellownessCollider", 2 * i, 0)).ToArray();
        foreach (GameObject tooth in teeth) Add<TeethYellowness>(tooth, y => { Fill(y); y.teethBrushToolGO = brush.gameObject; });
        Engine.Step();

        // Pressing opens the paste panel with its sound. A drag straight after leaves the brush in
        // the tray, and 4 s pass before the real drag.
        brush.ObjectPointerDown();
        Assert.True(brush.toothPastePanel.activeSelf);
        Assert.True(sounds._popupWoosh.isPlaying);
        Drag(brush.gameObject, 2, 0);
        Assert.Equal(new Vector3(0, -4, 0), brush.transform.position);
        Engine.Run(4f);

        // The brush is lifted to y 2, above the teeth.
        Drag(brush.gameObject, 2, 2);
        foreach (GameObject tooth in teeth)
        {
            float x = tooth.transform.position.x;
            Image yellow = tooth.GetComponent<Image>();
            // A stroke is a move down onto the tooth and back up. After 20 strokes the alpha is
            // still 0.86; the 21st clears it to 0.
            for (int stroke = 0; stroke < 21; stroke++)
            {
                if (stroke == 20) Assert.Equal(0.86f, yellow.color.a, 3);
                DragTo(brush.gameObject, x, 0);
                DragTo(brush.gameObject, x, 2);
            }
            Assert.Equal(0f, yellow.color.a);
            Assert.True(sounds._teethBrush.isPlaying);
            // 2.6 s after the last stroke the tooth is destroyed.
            Engine.Run(2.6f);
            Assert.True(tooth == null);
        }
        Assert.False(sounds._teethBrush.isPlaying);
        AssertHandedOnFrom(brush, 3);
    }

    [Fact]
    public void BowlTakesTheHoneyAndTwoShelfItemsThenTheStickMixesThePaste()
    {
        Scene(3);
        TeethBrushTool brush = Tool<TeethBrushTool>(3, "TeethBrush");
        // The brush's pulse is stopped, so its restart at the end shows the paste was made.
        brush.GetComponent<TweenScale>().enabled = false;
        GameObject panel = Make("ToothPastePanel"), shelf = Make("Shelf", panel), bar = Make("Bar", panel);
        GameObject bowl = Spot("Bowl", "Untagged", 0, 0, panel);
        GameObject Part(GameObject item, string name, string tag)
        {
            GameObject part = Make(name, item);
            part.tag = tag;
            part.AddComponent<Image>().enabled = false;
            return part;
        }
        // Four shelf items at world x -6, -3, 0 and 3, y -3, with colliders off. The bowl at the
        // origin is their target.
        GameObject[] items = new[] { "Honey_Shelf", "Tomato_Shelf", "Cucumber_shelf", "Carrot_Shelf" }.Select((name, i) =>
        {
            GameObject item = Spot(name, "ShelfObjects", 3 * i - 6, -3, shelf);
            item.GetComponent<BoxCollider2D>().enabled = false;
            Add<MoveObjects_Script>(item, m => { m.returnPosition = item.transform.localPosition; m.bowl = bowl; });
            return item;
        }).ToArray();
        // The honey stick is a hidden, unclickable child of the honey item, at the honey's place.
        GameObject stick = Spot("Honey_Stick", "Untagged", -6, -3, items[0]);
        stick.GetComponent<BoxCollider2D>().enabled = false;
        stick.GetComponent<Image>().enabled = false;
        // Tomato, cucumber and carrot get a hidden bar image tagged with the first part of their
        // name; Tomato_Shelf gives Tomato.
        foreach (GameObject item in items.Skip(1)) Part(item, "BarImage", item.name.Split('_')[0]);
        // They and the stick also get a hidden bowl image tagged the same way, plus a particle
        // child.
        foreach (GameObject item in items.Skip(1).Append(stick))
        {
            Part(item, "BowlImage", item.name.Split('_')[0]);
            Make("Particles", item).AddComponent<ParticleSystem>();
        }
        Add<Bar_Script>(bar, b =>
        {
            b.honey_stick = stick;
            // The honey bar image comes from the panel; honey_bowl is the stick's first child, its
            // bowl image.
            b.honey_bar = Part(panel, "HoneyBar", "Honey");
            b.honey_bowl = stick.transform.GetChild(0).gameObject;
        });
        GameObject paste = Make("Paste", bowl);
        paste.AddComponent<Image>();
        GameObject mixer = Make("BowlStick", bowl);
        mixer.AddComponent<Animator>().enabled = false;
        Add<BowlStick>(Pulse(mixer, false), s => { s.pasteGO = paste; s.parent = s.toothPastePanel = panel; s.teethBrushGO = brush.gameObject; });
        // The honey item is both shelf_object and Honey_Shelf, and the mixer is handed to the
        // bowl.
        Add<BowlCollider>(bowl, c => { c.bar = bar; c.shelf_object = c.Honey_Shelf = items[0]; c.newParent = Make("BowlHolder"); c.bowlStickGO = mixer; });
        Engine.Step();

        // After the first frame exactly two of the three other items have their colliders on, and
        // the bar holds three children, all shown.
        GameObject[] chosen = items.Skip(1).Where(i => i.GetComponent<BoxCollider2D>().enabled).ToArray();
        Assert.Equal(2, chosen.Length);
        Assert.Equal(3, bar.transform.childCount);
        Assert.True(bar.GetComponentsInChildren<Image>().All(i => i.enabled));

        // Shelf items take BeginDrag and Drag messages, not the Object ones. Dropping the honey on
        // the bowl starts the stick's particles; 3 s later the stick is hidden at local zero.
        Drag(items[0], 0, 0, "BeginDrag", "Drag");
        Assert.True(stick.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(3f);
        Assert.False(stick.GetComponent<Image>().enabled);
        Assert.Equal(Vector3.zero, stick.transform.localPosition);
        foreach (GameObject item in chosen)
        {
            // Each chosen item, once dropped, is back on the shelf at its return point 3 s later,
            // with its particles stopped.
            Drag(item, 0, 0, "BeginDrag", "Drag");
            Engine.Run(3f);
            Assert.Equal(shelf.transform, item.transform.parent);
            Assert.Equal(item.GetComponent<MoveObjects_Script>().returnPosition, item.transform.localPosition);
            Assert.False(item.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        }
        // The bowl then holds three bowl images, all fully shown, and the mixer pulses.
        Image[] inBowl = bowl.GetComponentsInChildren<Image>().Where(i => i.name == "BowlImage").ToArray();
        Assert.Equal(3, inBowl.Length);
        Assert.All(inBowl, i => Assert.True(i.enabled && i.canvasRenderer.GetAlpha() == 1f));
        Assert.True(mixer.GetComponent<TweenScale>().enabled);

        // Pressing the mixer runs its Animator; 12 s later the paste is opaque, the brush pulses
        // and the panel is closed.
        mixer.GetComponent<BowlStick>().ObjectPointerDown();
        Assert.True(mixer.GetComponent<Animator>().enabled);
        Engine.Run(12f);
        Assert.Equal(1f, paste.GetComponent<Image>().canvasRenderer.GetAlpha());
        Assert.True(brush.GetComponent<TweenScale>().enabled);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void DrillOpensEachHoleWhoseFillingFillsThenTheDrillReturnsAndHandsOn()
    {
        Scene(4);
        // Both sprite arrays share one sprite.
        TeethHoleRemoveTool drill = Tool<TeethHoleRemoveTool>(4, "TeethHoleRemoveTool", d => d.moveableSprite = d.stationarySprite = new[] { new Sprite() });
        // The two inner views are the drill's own fields, made by Fill as inactive objects.
        GameObject[] holes = new GameObject[2], views = { drill.leftInnerViewTeeth, drill.rightInnerViewTeeth };
        Image[] fillings = new Image[2];
        for (int n = 0; n < 2; n++)
        {
            // Holes at world x 2 and 5, each with a rim child; hole n pairs with view n.
            GameObject hole = holes[n] = Spot((n + 1).ToString(), "BlackHoleCollider", 2 + 3 * n, 0);
            Make("HoleRim", hole);
            GameObject view = views[n], filling = Make("Filling", view);
            fillings[n] = filling.AddComponent<Image>();
            // Each filling starts empty under its view and knows its hole and the drill.
            fillings[n].fillAmount = 0;
            Add<TeethFillingAnim>(filling, f => { Fill(f); f.parentInnveViewTeeth = view; f.teethHole = hole; f.teethHoleRemoveToolGO = drill.gameObject; });
        }
        Engine.Step();

        // 4.5 s after the first hole, the first view shows, the filling sound has stopped and the
        // drill is home. The second hole hands the drill on to tool 5.
        Drag(drill.gameObject, 2, 0);
        Assert.True(sounds._teethFilling.isPlaying);
        Engine.Run(4.5f);
        Assert.True(views[0].activeSelf);
        Assert.False(sounds._teethFilling.isPlaying);
        Assert.Equal(new Vector3(0, -4, 0), drill.transform.localPosition);
        Drag(drill.gameObject, 5, 0);
        Engine.Run(4.5f);
        Assert.True(views[1].activeSelf);
        AssertHandedOnFrom(drill, 4);
        // 8 s later both fillings are full, the holes and views are destroyed and barNew shows.
        Engine.Run(8f);
        Assert.All(fillings, f => Assert.Equal(1f, f.fillAmount, 3));
        Assert.True(holes.Concat(views).All(o => o == null));
        Assert.True(manager.barNew.activeSelf);
    }

    [Fact]
    public void SprayPuffsOnItsSpotRemovesItAndHandsOn()
    {
        Scene(5);
        SprayTool spray = Tool<SprayTool>(5, "SprayTool");
        GameObject spot = Spot("SpraySpot", "SprayCollider", 2, 0);
        Engine.Step();

        // After 1 s the spray sound plays. By 3 s the spot is destroyed, the finish particle is on
        // and the spray particle off; by 5.6 s the spray is upright and handed on.
        Drag(spray.gameObject, 2, 0);
        Engine.Run(1f);
        Assert.True(sounds._spray.isPlaying);
        Engine.Run(2f);
        Assert.True(spot == null);
        Assert.True(spray.finishParticle.activeSelf);
        Assert.False(spray.sprayParticle.activeSelf);
        Engine.Run(2.6f);
        Assert.Equal(Vector3.zero, spray.transform.localRotation.eulerAngles);
        AssertHandedOnFrom(spray, 5);
    }

    [Fact]
    public void BrownDirtToolScrubsEightStainsAwayThenHandsOn()
    {
        Scene(6);
        GameObject dirt = Make("BrownDirt");
        BrownDirtRemoverTool tool = Tool<BrownDirtRemoverTool>(6, "BrownDirtRemoverTool", t => t.parentDirtOff = dirt);
        // Eight stains at world x -7 to 7 in steps of 2, under the dirt parent, each told which
        // object is the remover.
        Image[] stains = Enumerable.Range(0, 8).Select(i => Add<BrownDirtCollider>(Spot("Stain" + i, "BrownDirtCollider", 2 * i - 7, 0, dirt),
            s => { Fill(s); s.brownDirtRemoverToolGO = tool.gameObject; }).GetComponent<Image>()).ToArray();
        Engine.Step();

        Drag(tool.gameObject, -7, 0);
        Assert.True(sounds._teethCleaning.isPlaying);
        DragTo(tool.gameObject, -9, 0); // out and back in within a tenth of a second scrubs no faster
        DragTo(tool.gameObject, -7, 0);
        // At 1.5 s the first stain is partly faded; by 3.3 s it is gone.
        Engine.Run(1.5f);
        Assert.InRange(stains[0].color.a, 0.3f, 0.8f);
        Engine.Run(1.8f);
        Assert.Equal(0f, stains[0].color.a);
        for (int i = 1; i < 8; i++)
        {
            // Each later stain is reached by moving straight to it, then gets 3.3 s.
            DragTo(tool.gameObject, 2 * i - 7, 0);
            Engine.Run(3.3f);
        }
        Assert.All(stains, s => Assert.Equal(0f, s.color.a));
        // With all stains gone, the dirt parent hides and the cleaning sound stops.
        Assert.False(dirt.activeSelf);
        Assert.False(sounds._teethCleaning.isPlaying);
        // The return is started here by calling MoveBack; 2.1 s later the tool has handed on.
        tool.MoveBack();
        Engine.Run(2.1f);
        AssertHandedOnFrom(tool, 6);
    }

    /// <summary>The puzzle panel of the tool: eight pieces in the bar under eight slots of their names, and the picture to fill.</summary>
    PuzzleManager Puzzle(TeethPuzzleTool tool)
    {
        // The panel is the tool's own teethPuzzlePanel, made inactive by Fill.
        GameObject panel = tool.teethPuzzlePanel, bar = Make("PuzzleBar", panel), picture = Make("Picture", panel);
        picture.AddComponent<Image>().fillAmount = 0;
        PuzzleManager puzzle = Add<PuzzleManager>(panel, p => { p.popUp = Make("PopUp", panel); p.filledImageGO = picture; p.puzzleItemsBar = new List<GameObject>(); });
        for (int i = 0; i < 8; i++)
        {
            string name = (i + 1).ToString();
            // Slot i is named i + 1 at world (2i - 7, 2). Piece i shares that name and sits in the
            // bar at x -540 + 150i.
            Spot(name, "PuzzleBig", 2 * i - 7, 2, panel);
            GameObject piece = Spot(name, "Untagged", -540 + 150 * i, -3, bar);
            int index = i;
            Add<PuzzleSmall>(piece, s => { s.spriteNumber = name; s.indexNum = index; s.puzzleManagerGO = s.puzzleParents = panel; s.barParent = bar; });
            puzzle.puzzleItemsBar.Add(piece);
        }
        Engine.Step();
        // Pressing the tool opens the puzzle.
        tool.ObjectPointerDown();
        return puzzle;
    }

    [Fact]
    public void PuzzleToolOpensThePuzzleWhoseEightPiecesFillThePictureAndCloseIt()
    {
        Scene(8);
        TeethPuzzleTool tool = Tool<TeethPuzzleTool>(8, "TeethPuzzleTool");
        PuzzleManager puzzle = Puzzle(tool);
        Assert.True(tool.teethPuzzlePanel.activeSelf);
        Assert.True(sounds._puttingTeethBack.isPlaying);
        Engine.Run(0.3f);
        // Opening already hands on: at 0.3 s the tool is home and tool 9 is current.
        Assert.Equal(new Vector3(0, -4, 0), tool.transform.localPosition);
        Assert.Equal(9, manager.currentSelectedTool);

        GameObject[] pieces = puzzle.puzzleItemsBar.ToArray();
        for (int i = 0; i < 8; i++)
        {
            // Piece i dropped on its own slot stays there, and the next piece then sits first in
            // the bar at x -540.
            Drag(pieces[i], 2 * i - 7, 2);
            pieces[i].SendMessage("ObjectPointerUp");
            Engine.Run(0.7f);
            Assert.Equal(new Vector3(2 * i - 7, 2, 0), pieces[i].transform.localPosition);
            if (i < 7) Assert.Equal(-540f, pieces[i + 1].transform.localPosition.x);
        }
        // 6 s later the picture is full, the pop-up has shrunk to zero, good-job plays, bar3 shows
        // and the panel is closed.
        Engine.Run(6f);
        Assert.Equal(1f, puzzle.filledImageGO.GetComponent<Image>().fillAmount, 3);
        Assert.Equal(Vector3.zero, puzzle.popUp.transform.localScale);
        Assert.True(sounds._goodJob.isPlaying);
        Assert.True(manager.bar3.activeSelf);
        Assert.False(tool.teethPuzzlePanel.activeSelf);
    }

    [Fact]
    public void PuzzlePieceOnAnotherSlotGoesBackToTheBar()
    {
        Scene(8);
        PuzzleManager puzzle = Puzzle(Tool<TeethPuzzleTool>(8, "TeethPuzzleTool"));
        Engine.Step();
        GameObject piece = puzzle.puzzleItemsBar[0], bar = piece.transform.parent.gameObject;

        // Piece 1 dropped at (-5, 2), on slot 2, returns to the bar's first place, and the list
        // still holds 8.
        Drag(piece, -5, 2);
        piece.SendMessage("ObjectPointerUp");
        Engine.Run(0.5f);
        Assert.Equal(bar.transform, piece.transform.parent);
        Assert.Equal(new Vector3(-540, -3, 0), piece.transform.localPosition);
        Assert.Equal(8, puzzle.puzzleItemsBar.Count);
    }

    [Fact]
    public void ToolNotYetOfferedIgnoresDrags()
    {
        // Tool 4 is current, so the spray in slot 5 is not offered: after 3 s the spot remains,
        // the spray has not moved, there is no sound and the number stays 4.
        Scene(4);
        SprayTool spray = Tool<SprayTool>(5, "SprayTool");
        GameObject spot = Spot("SpraySpot", "SprayCollider", 2, 0);
        Engine.Step();

        Drag(spray.gameObject, 2, 0);
        Engine.Run(3f);
        Assert.True(spot != null);
        Assert.Equal(new Vector3(0, -4, 0), spray.transform.position);
        Assert.False(sounds._spray.isPlaying);
        Assert.Equal(4, manager.currentSelectedTool);
    }
}
