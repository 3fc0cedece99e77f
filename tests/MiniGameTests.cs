/*
 * Builds each of four mini-game scenes from plain objects and drives them through the engine's
 * clock, input and seeded random numbers. Each test plays a win and then a loss, each in a freshly
 * built scene. The checks cover scores, timers, pop-ups and the flag a win sets for the selected
 * character: 1 Emma, 2 Marrie, 3 Mason, 4 Jason.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : GameTest
{
    static Text Label() { return Make("Text").AddComponent<Text>(); }

    static GameObject Popup() { return Make("Popup", null, false); }

    /// <summary>
    /// Saves the character whose flag a win will set.
    /// </summary>
    static void Select(int character) { MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, character); }

    /// <summary>
    /// One step lets a requested load finish before the scene name is read.
    /// </summary>
    static void AssertScene(string scene)
    {
        Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    /// <summary>A prefab: an active object under an inactive holder, out of the scene as an asset is.</summary>
    static GameObject Prefab(string tag, GameObject holder)
    {
        // The tag repeats the name, and the tests count spawned copies by that tag.
        GameObject go = Make(tag, holder);
        go.tag = tag;
        return go;
    }

    static MiniGame1Manager BucketScene(int target, bool withBadItems = true)
    {
        // The bucket sits at y -3 with a 2-unit box, the wide bottom collider at y -6 takes
        // misses, and items spawn from y 5.
        GameObject prefabs = Make("Prefabs", null, false), bucket = Make("Bucket"), bottom = Make("Bottom"), spawner = Make("Spawner");
        GameObject[] items = { Prefab("Mini1Target", prefabs), Prefab("Mini1NotTarget", prefabs) };
        foreach (GameObject item in items)
        {
            // Each item needs a body and a collider to fall and touch the bucket or the bottom.
            item.AddComponent<Rigidbody2D>();
            item.AddComponent<BoxCollider2D>();
        }
        bucket.transform.position = new Vector3(0, -3, 0);
        bucket.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        Add<Bucket>(bucket, b => b.Speed = 0.2f);
        bottom.transform.position = new Vector3(0, -6, 0);
        bottom.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        bottom.AddComponent<BottomCollider>();
        spawner.transform.position = new Vector3(0, 5, 0);
        // Without bad items the spawner holds only the good one, so nothing can end the round
        // before the time runs out.
        Add<ItemSpawner>(spawner, s => s.items = withBadItems ? items : items.Take(1).ToArray());
        return Add<MiniGame1Manager>(Make("Manager"), m =>
        {
            m.timeLeftTxt = Label();
            m.scoreValueTxt = Label();
            m.gameOverPopUp = Popup();
            m.youWon = Popup();
            m.bucket = bucket;
            m.targetScore = target;
        });
    }

    [Fact]
    public void BucketCatchesGoodItemsAndEndsOnABadOne()
    {
        Random.InitState(932); // items fall: good right, good middle, good left, good right, bad middle
        Select(1);
        MiniGame1Manager game = BucketScene(10);
        Text score = game.scoreValueTxt;
        Transform bucket = game.bucket.transform;

        // Until 5 s nothing spawns and the timer is blank. By 5.1 s the timer shows 1:00 and the
        // first good item has appeared at x 2.5, right of the bucket at 0.
        Engine.Run(4.9f);
        Assert.Equal("", game.timeLeftTxt.text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Mini1Target"));
        Engine.Run(0.2f);
        Assert.Equal("1:00", game.timeLeftTxt.text);
        Assert.Equal(2.5f, GameObject.FindGameObjectsWithTag("Mini1Target").Single().transform.position.x);

        Engine.Run(1.7f); // missed at 0
        Assert.Equal("0 /10", score.text);
        Assert.Equal(Color.red, score.color);
        Engine.Run(0.3f); // caught in the middle
        // In this run a catch moves the score from 0 to 10 in blue, and a miss brings 10 back to 0
        // in red.
        Assert.Equal("10 /10", score.text);
        Assert.Equal(Color.blue, score.color);

        // The arrow key moves the bucket from 0 to x 2.5 within 0.3 s, under the right-hand
        // column.
        Input.PressKey(KeyCode.RightArrow);
        Engine.Run(0.3f);
        Assert.Equal(2.5f, bucket.position.x, 3);
        Engine.Run(0.7f); // missed on the left
        Assert.Equal("0 /10", score.text);
        Assert.Equal(Color.red, score.color);
        Engine.Run(0.6f); // caught on the right
        Assert.Equal("10 /10", score.text);

        // A drag from x 800 to x 400 in screen pixels brings the bucket back to x 0 within 0.3 s.
        Input.SetMouse(800, 360);
        Input.PressMouse();
        Engine.Step();
        Input.SetMouse(400, 360);
        Input.ReleaseMouse();
        Engine.Run(0.3f);
        Assert.Equal(0f, bucket.position.x, 3);

        Engine.Run(0.6f); // the bad item lands with the target met
        Assert.True(game.youWon.activeSelf);
        Assert.False(game.gameOverPopUp.activeSelf);
        // A destroyed Unity object compares as false, so this checks that the win removed the
        // bucket.
        Assert.False(bucket.gameObject);
        Assert.True(MyUtils.GetBool(MyConstants.EMMA));
        // The clock stopped at the win: 6.5 s have passed since 1:00 showed, yet it still reads
        // 0:56.
        Engine.Run(2f);
        Assert.Equal("0:56", game.timeLeftTxt.text);
        game.GameOverOk();
        AssertScene("SelectionScreen");

        Random.InitState(3); // the first item is bad and falls in the middle
        Select(2);
        game = BucketScene(20);
        // By 6.5 s the bad item has landed with the score under 20. The game-over pop-up shows,
        // the bucket is hidden, the timer text is disabled and Marrie stays unearned.
        Engine.Run(6.5f);
        Assert.True(game.gameOverPopUp.activeSelf);
        Assert.False(game.youWon.activeSelf);
        Assert.False(game.bucket.activeInHierarchy);
        Assert.False(game.timeLeftTxt.enabled);
        Assert.False(MyUtils.GetBool(MyConstants.MARRIE));
        game.RestartLevel();
        AssertScene("MiniGame-1");
    }

    [Fact]
    public void BucketTimeOutWinsOnlyAtTheTarget()
    {
        // With a target of 0 and only good items the full minute runs. 65.1 s is the 5 s delay
        // plus 60 s plus a margin, so the timer last shows 0:01 and the time-out wins.
        Select(4);
        MiniGame1Manager game = BucketScene(0, false);
        Engine.Run(65.1f);
        Assert.Equal("0:01", game.timeLeftTxt.text);
        Assert.True(game.youWon.activeSelf);
        Assert.True(MyUtils.GetBool(MyConstants.JASON));
        game.RestartLevel();
        AssertScene("MiniGame-1");

        Select(1);
        // A target of 1000 is not met within the minute, so the time-out shows game over and Emma
        // stays unearned.
        game = BucketScene(1000, false);
        Engine.Run(65.1f);
        Assert.True(game.gameOverPopUp.activeSelf);
        Assert.False(game.youWon.activeSelf);
        Assert.False(MyUtils.GetBool(MyConstants.EMMA));
    }

    static MiniGame2Manager MazeScene(out GameObject tablet, out Transform camera)
    {
        tablet = Make("Tablet");
        tablet.AddComponent<SpriteRenderer>();
        tablet.AddComponent<BoxCollider2D>();
        tablet.AddComponent<Rigidbody2D>().gravityScale = 0;
        Add<Tablet>(tablet, t => t.Speed = 10);
        // Two PipeCollider pipes stand at x 3 and x -3, the right one solid and the left one a
        // trigger, so both kinds of contact are checked.
        foreach (float x in new[] { 3f, -3f })
        {
            GameObject pipe = Make("Pipe");
            pipe.tag = "PipeCollider";
            pipe.transform.position = new Vector3(x, 0, 0);
            pipe.AddComponent<BoxCollider2D>().isTrigger = x < 0;
        }
        GameObject cam = Make("Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Transform target = tablet.transform;
        // The camera starts at z -10 and is given the tablet to follow.
        camera = Add<SmoothCamera2D>(cam, c => c.target = target).transform;
        return Add<MiniGame2Manager>(Make("Manager"), m =>
        {
            m.timeLeftTxt = Label();
            m.youWon = Popup();
            m.gameOver = Popup();
        });
    }

    [Fact]
    public void TabletMazeTintsOnPipesWinsAtTheTopAndTimesOut()
    {
        Select(2);
        MiniGame2Manager game = MazeScene(out GameObject tablet, out Transform camera);
        var sprite = tablet.GetComponent<SpriteRenderer>();
        // The maze timer shows 2:00 after the same 5 s delay.
        Engine.Run(5.1f);
        Assert.Equal("2:00", game.timeLeftTxt.text);

        // Moving right reaches the solid pipe within 0.3 s and tints the tablet red. Moving left
        // clears the tint, and reaching the trigger pipe tints it red again.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.3f); // on the right pipe, whose collider is solid
        Assert.Equal(Color.red, sprite.color);
        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.3f);
        Assert.Equal(Color.white, sprite.color);
        Engine.Run(0.3f); // on the left pipe, a trigger
        Assert.Equal(Color.red, sprite.color);
        Input.SetAxis("Horizontal", 0);
        // Going straight up clears the tint. The camera trails the tablet between y 3 and the
        // tablet's height while staying at x 0.
        Input.SetAxis("Vertical", 1);
        Engine.Run(1f);
        Assert.Equal(Color.white, sprite.color);
        Assert.InRange(camera.position.y, 3f, tablet.transform.position.y);
        Assert.Equal(0f, camera.position.x);

        // Reaching the top within another 1.8 s wins and earns Marrie. The camera settles between
        // y 15 and 20, and the timer text stops changing.
        Engine.Run(1.8f);
        Assert.True(game.youWon.activeSelf);
        Assert.True(MyUtils.GetBool(MyConstants.MARRIE));
        Assert.InRange(camera.position.y, 15f, 20f);
        string shown = game.timeLeftTxt.text;
        Engine.Run(3f);
        Assert.Equal(shown, game.timeLeftTxt.text);
        game.RestartLevel();
        AssertScene("MiniGame-2");

        Select(3);
        Input.SetAxis("Vertical", 0);
        game = MazeScene(out tablet, out camera);
        // With no input the tablet never reaches the top. At 124 s there is still no game over; by
        // 125.2 s it shows, with the timer last at 0:01.
        Engine.Run(124f, 0.1f);
        Assert.False(game.gameOver.activeSelf);
        Engine.Run(1.2f, 0.1f);
        Assert.True(game.gameOver.activeSelf);
        Assert.False(game.youWon.activeSelf);
        Assert.Equal("0:01", game.timeLeftTxt.text);
        Assert.False(MyUtils.GetBool(MyConstants.MASON));
        game.GameOverOk();
        AssertScene("SelectionScreen");
    }

    static MiniGame3Manager GermScene(out GameObject[] holes)
    {
        // Each germ prefab is given the manager object, and the three holes are the parents germs
        // rise in.
        GameObject manager = Make("Manager"), prefabs = Make("Prefabs", null, false);
        GameObject[] germs = { Prefab("Mini3_Target", prefabs), Prefab("Mini3_NotTarget", prefabs) };
        foreach (GameObject germ in germs) germ.AddComponent<M3_HiddenObjects>().gameManager = manager;
        GameObject[] parents = holes = Enumerable.Range(0, 3).Select(i => Make("Hole" + i)).ToArray();
        return Add<MiniGame3Manager>(manager, m =>
        {
            m.scoreText = Label();
            m.timeLeftTxt = Label();
            m.gameOverPopUp = Popup();
            m.youWonPopup = Popup();
            m.objectParent = parents;
            m.objectToAppear = germs;
        });
    }

    /// <summary>Waits for a germ of the tag to be up in a hole, taps it, and waits for it to pop and go.</summary>
    static void Tap(string tag, GameObject[] holes, int taps = 1)
    {
        GameObject up = null;
        // Steps up to 3000 frames until a germ of the tag reaches local y 0 or above, clear of its
        // starting depth.
        for (int frame = 0; up == null && frame < 3000; frame++)
        {
            Engine.Step();
            up = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => g.transform.localPosition.y >= 0);
        }
        Assert.Contains(up.transform.parent.gameObject, holes);
        // Repeated taps on one germ check that it scores only once.
        for (int i = 0; i < taps; i++) up.GetComponent<M3_HiddenObjects>().ObjectPointerDown();
        // Within 0.6 s the tapped germ is destroyed, and a destroyed object compares as false.
        Engine.Run(0.6f);
        Assert.False(up);
    }

    [Fact]
    public void TapTheGermsScoresEachTapOnceAndEndsAfterAMinute()
    {
        Random.InitState(5);
        Select(3);
        MiniGame3Manager game = GermScene(out GameObject[] holes);
        Text score = game.scoreText;
        // No germ appears before 5 s; a second later, one sits at local y -160 in exactly one
        // hole.
        Engine.Run(5.1f);
        Assert.Equal("1:00", game.timeLeftTxt.text);
        Assert.All(holes, h => Assert.Equal(0, h.transform.childCount));
        Engine.Run(1f); // a germ starts to rise from below a hole
        Assert.Equal(-160f, holes.Single(h => h.transform.childCount > 0).transform.GetChild(0).localPosition.y);

        // Two taps on one target give 10, not 20. Two non-target taps bring 10 down to 0 in red,
        // and three more targets reach 30 of 30.
        Tap("Mini3_Target", holes, 2);
        Assert.Equal("10 /30", score.text);
        Assert.Equal(Color.blue, score.color);
        Tap("Mini3_NotTarget", holes);
        Tap("Mini3_NotTarget", holes);
        Assert.Equal("0 /30", score.text);
        Assert.Equal(Color.red, score.color);
        for (int i = 0; i < 3; i++) Tap("Mini3_Target", holes);
        Assert.Equal("30 /30", score.text);

        // Runs to 65.1 s on the clock, the end of the minute after the 5 s delay. With 30 reached,
        // Mason is earned, and 4 s later every hole is empty.
        Engine.Run(65.1f - Time.time);
        Assert.True(game.youWonPopup.activeSelf);
        Assert.True(MyUtils.GetBool(MyConstants.MASON));
        Engine.Run(4f);
        Assert.All(holes, h => Assert.Equal(0, h.transform.childCount));
        game.RestartLevel();
        AssertScene("MiniGame-3");

        Select(4);
        game = GermScene(out holes);
        // A single target gives 10 of 30, short when the minute ends, so game over shows and Jason
        // stays unearned.
        float start = Time.time;
        Tap("Mini3_Target", holes);
        Engine.Run(start + 65.1f - Time.time);
        Assert.True(game.gameOverPopUp.activeSelf);
        Assert.False(game.youWonPopup.activeSelf);
        Assert.False(MyUtils.GetBool(MyConstants.JASON));
        game.GameOverOk();
        AssertScene("SelectionScreen");
    }

    static MiniGame4Manager BallScene()
    {
        GameObject manager = Make("Manager"), glasses = Make("Glasses"), ballParent = Make("BallParent");
        // The glasses stand at x -250, 0 and 250 under a parent at y 200, each with a Cup child
        // and told the manager; the parent bobs between y 200 and 220.
        glasses.transform.position = new Vector3(0, 200, 0);
        GameObject[] glass = new[] { -250f, 0f, 250f }.Select(x =>
        {
            GameObject g = Make("Glass", glasses);
            g.transform.localPosition = new Vector3(x, 0, 0);
            Make("Cup", g);
            Add<Glass>(g, c => c.miniGame4Manager = manager);
            return g;
        }).ToArray();
        var hover = Add<TweenPosition>(glasses, t =>
        {
            t.from = new Vector3(0, 200, 0);
            t.to = new Vector3(0, 220, 0);
            t.style = UITweener.Style.PingPong;
        });
        return Add<MiniGame4Manager>(manager, m =>
        {
            m.glass = glass;
            m.glassParent = glasses;
            m._tweenPosGlassParent = hover;
            m.ball = Make("Ball", ballParent);
            m.ballParent = ballParent;
            m.rightChoice = Make("Right");
            m.wrongChoice = Make("Wrong");
            // Five life images, one per round, take red or green as rounds end.
            m.lives = Enumerable.Range(0, 5).Select(i => Make("Life").AddComponent<Image>()).ToArray();
            m.gameOverPopUp = Popup();
            m.youWonPopUp = Popup();
        });
    }

    /// <summary>Clicks to start a round, waits for the 15 swaps, then taps the glass with the ball or another one.</summary>
    static void Round(MiniGame4Manager game, bool right)
    {
        Input.PressMouse();
        Engine.Step();
        Input.ReleaseMouse();
        // A tap 3 s in falls during the swaps and must be ignored; by 9 s the ball sits under one
        // of the glasses.
        Engine.Run(3f);
        game.glass[0].GetComponent<Glass>().ObjectPointerDown(); // ignored while the glasses swap
        Engine.Run(6f);
        Transform under = game.ball.transform.parent;
        Assert.Contains(under.gameObject, game.glass);
        // Picks the glass holding the ball for a right round, or the first other glass for a wrong
        // one.
        game.glass.First(g => (g.transform == under) == right).GetComponent<Glass>().ObjectPointerDown();
        Engine.Run(1f);
        // One second after the pick, the right or wrong marker has grown to scale 2.
        Assert.Equal(2f, (right ? game.rightChoice : game.wrongChoice).transform.localScale.x, 3);
        Engine.Run(1.5f);
    }

    [Fact]
    public void FindTheBallMarksEachRoundAndWinsOnMoreThanTwoRight()
    {
        Random.InitState(9);
        Select(4);
        MiniGame4Manager game = BallScene();
        Engine.Run(5.1f);
        // The rounds go wrong, right, wrong, right, right. Three right wins: the pop-up shows 1.1
        // s after the fifth round and Jason is earned.
        foreach (bool right in new[] { false, true, false, true, true }) Round(game, right);
        Assert.Equal(new[] { Color.red, Color.green, Color.red, Color.green, Color.green }, game.lives.Select(l => l.color));
        Engine.Run(1.1f);
        Assert.True(game.youWonPopUp.activeSelf);
        Assert.True(MyUtils.GetBool(MyConstants.JASON));
        game.RestartLevel();
        AssertScene("MiniGame-4");

        Select(1);
        game = BallScene();
        Engine.Run(5.1f);
        // Two right out of five loses: game over shows, no win, and Emma stays unearned.
        foreach (bool right in new[] { true, true, false, false, false }) Round(game, right);
        Engine.Run(0.6f);
        Assert.True(game.gameOverPopUp.activeSelf);
        Assert.False(game.youWonPopUp.activeSelf);
        Assert.False(MyUtils.GetBool(MyConstants.EMMA));
        game.GameOverOk();
        AssertScene("SelectionScreen");
    }
}
