/*
 * Checks several game scripts by building objects with Make and Add, advancing the engine with
 * Step or Run, and asserting on the state the scripts leave behind. The timed asserts depend on
 * the seconds the Run calls add up to, and the animation test seeds Random so that its random
 * holds and blink counts repeat.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
    [Fact]
    public void LanguageListShowsTheKnownLanguagesAndSetsTheChosenOne()
    {
        // The list is read only after one Step, which is when the asserts expect it filled with
        // both languages and set to English.
        var list = Add<LanguageSelection>(Make("Language")).GetComponent<UIPopupList>();
        Engine.Step();
        Assert.Equal(new[] { "English", "French" }, list.items);
        Assert.Equal("English", list.value);

        // Assigning value alone switches Localization.language; no Step runs in between.
        list.value = "French";
        Assert.Equal("French", Localization.language);
    }

    [Fact]
    public void ButtonActivateShowsOrHidesItsTargetOnClick()
    {
        GameObject target = Make("Target", null, false);
        var show = Add<UIButtonActivate>(Make("Show"), b => b.target = target);
        // state false makes this button hide the target where the other one shows it.
        var hide = Add<UIButtonActivate>(Make("Hide"), b => { b.target = target; b.state = false; });

        show.SendMessage("OnClick", null);
        Assert.True(target.activeSelf);
        hide.SendMessage("OnClick", null);
        Assert.False(target.activeSelf);
    }

    [Fact]
    public void ViewportCameraTakesTheRectBetweenItsCornersAndScalesItsSize()
    {
        GameObject main = Make("Main");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        Transform topLeft = Make("TopLeft").transform, bottomRight = Make("BottomRight").transform;
        // On y, 2.5 is viewport 0.75 for the default size 5, since (0.75·2−1)·5 = 2.5; on x, −40/9
        // is viewport 0.25 only when the main camera's half width is 80/9.
        topLeft.position = new Vector3(-40f / 9, 2.5f, 0); // a quarter of the view in from the top left
        bottomRight.position = new Vector3(40f / 9, -2.5f, 0);
        var viewport = Add<UIViewport>(Make("Viewport"), v =>
        {
            v.topLeft = topLeft;
            v.bottomRight = bottomRight;
            v.fullSize = 4;
        });

        Engine.Step();
        Camera cam = viewport.GetComponent<Camera>();
        // Formatting to three places keeps float error out of the comparison; the two corners give
        // x and y 0.25 and a 0.5 by 0.5 rect.
        Assert.Equal("0.25 0.25 0.5 0.5", $"{cam.rect.x:0.###} {cam.rect.y:0.###} {cam.rect.width:0.###} {cam.rect.height:0.###}");
        // 2 is fullSize 4 scaled by the 0.5 of the view that the rect covers.
        Assert.Equal(2f, cam.orthographicSize, 3);
    }

    static EyeBlinkCanvas Blink(bool withTwo, Sprite[] sprites)
    {
        GameObject eye = Make("Eye");
        eye.AddComponent<Image>();
        return Add<EyeBlinkCanvas>(eye, b =>
        {
            b.BlinkWithTwo = withTwo;
            b.eyeBlinkSprite1 = sprites[1];
            b.eyeBlinkSprite2 = sprites[2];
        });
    }

    [Fact]
    public void AnimationsCycleTheirFramesAndBlinks()
    {
        // A fixed seed makes the random choices in the animations, and so the frame pattern
        // matched below, the same on each run.
        Random.InitState(2);
        // Single-digit names let the frame history be built and matched as a string of digits.
        Sprite[] sprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
        var face = Make("Face").AddComponent<Image>();
        Add<CharacterAnimation>(face.gameObject, c =>
        {
            c.spriteCharacter = sprites;
            c.imgOfThis = face;
        });
        var eyes = Make("Eyes").AddComponent<SpriteRenderer>();
        Add<SpriteRendererEyeBlink>(eyes.gameObject, e =>
        {
            e.eyeFullOpenLocation = "Gameplay/TeethPuzzle/PuzzleSmall/1";
            e.eyeHalfOpenLocation = "Gameplay/TeethPuzzle/PuzzleSmall/2";
            e.eyeFullClosLocation = "Gameplay/TeethPuzzle/PuzzleSmall/3";
        });
        Image one = Blink(false, sprites).GetComponent<Image>(), two = Blink(true, sprites).GetComponent<Image>();

        Engine.Step();
        Assert.True(one.enabled && two.enabled);
        Assert.Equal("1", two.sprite.name);
        Engine.Run(0.1f);
        Assert.Equal("0", face.sprite.name);
        Assert.False(one.enabled);
        Assert.True(two.enabled);
        Assert.Equal("2", two.sprite.name);
        Engine.Run(0.1f);
        Assert.False(two.enabled);
        // Turning the object off and on after the blink disabled its Image must enable the Image
        // again.
        one.gameObject.SetActive(false);
        one.gameObject.SetActive(true);
        Assert.True(one.enabled);

        string frames = "", blinks = "";
        for (int i = 0; i < 400; i++)
        {
            Engine.Step();
            // Only changes are recorded, so a frame held over several steps appears once.
            if (!frames.EndsWith(face.sprite.name)) frames += face.sprite.name;
            if (i == 80) Assert.Null(eyes.sprite); // the eyes wait 2 s
            if (eyes.sprite != null && !blinks.EndsWith(eyes.sprite.name)) blinks += eyes.sprite.name;
        }
        // 1 to 6, a hold, 7 to 9 and back a random number of times, 6 to 0, and again.
        Assert.Matches("^123456789(8789)*876543210123456", frames);
        // open, half, closed, half, open, once or twice a blink.
        Assert.Matches("^1(2321)+$", blinks);
    }

    [Fact]
    public void SmallBehavioursDoWhatTheirCodeSays()
    {
        var spin = Add<PowerUp>(Make("Spin"), p => p.rotationSpeed = 90);
        var back = Add<PowerUp>(Make("Back"), p => { p.rotationSpeed = 90; p.reverse = true; });
        var round = Add<roundInt>(Make("Round"), r => r.value = 2.5f);
        GameObject particle = Make("Particle");
        var renderer = particle.AddComponent<Renderer>();
        Add<ParticleSortLayerScript>(Make("Sort"), s => s.particle = particle.AddComponent<ParticleSystem>());
        Transform medicine = Add<MedicineCollider>(Make("Medicine")).transform;
        GameObject nurse = Make("Nurse"), story = Make("Story");
        Add<NurseStory>(story, n => n.nurse = nurse);

        Engine.Step();
        // 2.5 rounds to 2 here and 3.5 to 4 below, so halves go to the even integer.
        Assert.Equal(2, round.result);
        // The renderer on the particle system's object has its sorting layer set to Foreground.
        Assert.Equal("Foreground", renderer.sortingLayerName);
        Assert.Equal(new Vector3(4, 467, 0), medicine.localPosition);
        round.value = 3.5f;
        medicine.localPosition = Vector3.zero;
        Engine.Run(0.98f);
        Assert.Equal(4, round.result);
        Assert.Equal(90f, spin.transform.localEulerAngles.z, 3);
        // reverse turns the other way, so −90 degrees reads back as 270.
        Assert.Equal(270f, back.transform.localEulerAngles.z, 3);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(4, 467, 0), medicine.localPosition); // put back each second for 5 s

        Engine.Run(3.9f);
        Assert.Equal(Vector3.zero, nurse.transform.localPosition);
        Engine.Run(0.5f);
        // Within this half second, at about 5 s in, the nurse moves and the story object turns
        // itself off.
        Assert.Equal(new Vector3(384, -363, 0), nurse.transform.localPosition);
        Assert.False(story.activeSelf);
        medicine.localPosition = Vector3.zero;
        Engine.Run(1.5f);
        // More than 5 s have now passed, so this move is no longer undone.
        Assert.Equal(Vector3.zero, medicine.localPosition);
    }
}
