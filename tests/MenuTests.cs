// Menus, character choice, pop-ups, pause, exit and settings.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Built by Common; tests read its AudioSource fields to see which sound a tap or scene start
    /// played.
    /// </summary>
    SoundController sounds;
    /// <summary>
    /// The Image Common puts on the Fade object; its enabled flag is how tests see that a fade has
    /// begun ahead of a scene load.
    /// </summary>
    Image fade;

    /// <summary>
    /// The start scene has an empty name, which LoadsAfter relies on to tell that no load has
    /// happened yet.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Ad requests, URL openings and quit calls are recorded as text lines in the engine log, so
    /// exact lines are matched.
    /// </summary>
    static bool Logged(string line) { return Engine.log.Contains(line); }

    /// <summary>Runs until just before the given seconds, the scene unchanged, then just after, the scene loaded.</summary>
    static void LoadsAfter(float seconds, string scene)
    {
        // Runs to 0.1 s before the deadline and requires the unnamed start scene, then runs 0.2 s
        // more to cross it; for 2.4 s the load must fall between 2.3 s and 2.5 s.
        Engine.Run(seconds - 0.1f);
        Assert.Equal("", Scene());
        Engine.Run(0.2f);
        Assert.Equal(scene, Scene());
    }

    /// <summary>
    /// Inactive objects here are pop-ups and panels that the code under test must switch on itself.
    /// </summary>
    static GameObject Hidden(string name) { return Make(name, null, false); }

    /// <summary>Sounds (music and effects on), ads and the fade overlay, as the menu scenes hold them.</summary>
    void Common()
    {
        // Both sound flags are saved as on before the controller is built, so music and tap sounds
        // can be checked as playing.
        MyUtils.SetBool(MyConstants.KEY_SOUND, true);
        MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
        sounds = Sounds();
        Ads();
        fade = Make("Fade").AddComponent<Image>();
        fade.gameObject.AddComponent<Fade>();
    }

    MainmenuManager Menu()
    {
        Common();
        // The buttons start active and the loading panel hidden, so the play sequence can be seen
        // turning the panel on.
        return Add<MainmenuManager>(Make("MainMenu"), m =>
        {
            m.playBtnGO = Make("Play");
            m.rateUsBtnGO = Make("RateUs");
            m.moreGameBtnGO = Make("MoreGames");
            m.loadingGO = Hidden("Loading");
        });
    }

    [Fact]
    public void MainMenuPulsesPlayAndPlayFadesShowsLoadingAndLoadsSelection()
    {
        MainmenuManager menu = Menu();
        Transform play = menu.playBtnGO.transform;
        // Before four seconds the menu has asked for its ad and started music, but the play button
        // is still at normal scale; by 4.1 s it has begun pulsing.
        Engine.Run(3.9f);
        Assert.True(Logged("AdsController.MAIN_MENU") && sounds._bgMusic.isPlaying);
        Assert.Equal(Vector3.one, play.localScale);
        Engine.Run(0.2f);
        Assert.True(play.localScale.x > 1.1f);

        // The tap comes at 5 s. The checks then trace the sequence: tap sound by 0.1 s, fade by
        // 0.6 s, loading panel by 1.1 s and loading ad by 2.1 s. The scene loads between 4.4 s and
        // 4.6 s after the tap.
        Engine.Run(0.9f);
        menu.PlayButtonMethod();
        Engine.Run(0.1f);
        Assert.True(play.localScale.x > 1.1f && sounds._BtnButtonTap.isPlaying);
        Engine.Run(0.5f);
        Assert.True(fade.enabled);
        Engine.Run(0.5f);
        Assert.True(menu.loadingGO.activeSelf);
        Engine.Run(1f);
        Assert.True(Logged("AdsController.LOADING_1"));
        LoadsAfter(2.4f, "SelectionScreen");
    }

    [Fact]
    public void MainMenuLinksOpenTheStoreASecondAfterTheTapAndPrivacyAtOnce()
    {
        MainmenuManager menu = Menu();
        // One step lets Start run before any button is used.
        Engine.Step();
        menu.RateUsButtonMethod();
        // The store link opens between 0.9 s and 1.1 s after the rate tap, so no OpenURL line may
        // be logged before that.
        Engine.Run(0.9f);
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("Application.OpenURL"));
        Engine.Run(0.2f);
        Assert.EndsWith("details?id=com.example.virtual.dentist.hospital", Engine.log.Last());
        // More games is delayed the same way; privacy opens with no delay, so its URL is already
        // the last log line.
        menu.MoreGamesButtonMethod();
        Engine.Run(1.1f);
        Assert.EndsWith("developer?id=Example+Studio", Engine.log.Last());
        menu.PrivacyPolicy();
        Assert.Equal("Application.OpenURL: http://studio.example/privacy.html", Engine.log.Last());
    }

    [Fact]
    public void MiniGamesSelectsMasonAndLoadsTheirSceneAndAdButtonsAskForAds()
    {
        MainmenuManager menu = Menu();
        Engine.Run(2.1f);
        menu.ShowAdmob();
        menu.UnityShow();
        // The two ad buttons only log their requests, in call order.
        Assert.Equal(new[] { "AdsController.SHOW_ADMOB_INTERSTITIAL", "AdsController.SHOW_UNITY" }, Engine.log.TakeLast(2));
        // Mini games stores character 3 and starts the fade between 0.9 s and 1.1 s after the tap.
        // The scene loads between 2.4 s and 2.6 s after the tap.
        menu.MiniGamesGames();
        Assert.Equal(3, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
        Engine.Run(0.9f);
        Assert.False(fade.enabled);
        Engine.Run(0.2f);
        Assert.True(fade.enabled);
        LoadsAfter(1.4f, "MiniGameSelection");
    }

    SelectionManager Selection()
    {
        Common();
        return Add<SelectionManager>(Make("Selection"), s =>
        {
            // The characters array and the four named fields hold the same hidden objects, so
            // their reveal one after another can be checked.
            s.characters = new[] { s.EmmaGO = Hidden("Emma"), s.MarrieGO = Hidden("Marrie"), s.MasonGO = Hidden("Mason"), s.JasonGO = Hidden("Jason") };
            s.emmaMinigameGO = Make("EmmaMiniGame");
            s.jasonMinigameGO = Make("JasonMiniGame");
            s.emmaMiniPopUp = Hidden("EmmaPopUp");
            s.jasonMiniPopUp = Hidden("JasonPopUp");
        });
    }

    [Fact]
    public void SelectionHidesEarnedMiniGamesShowsCharactersInTurnAndMasonPlays()
    {
        // Emma's flag is already set, so her mini-game button must be hidden from the start.
        MyUtils.SetBool(MyConstants.EMMA, true);
        SelectionManager selection = Selection();
        // At 1.1 s only the first character shows; by 2 s all four do.
        Engine.Run(1.1f);
        Assert.False(selection.emmaMinigameGO.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, selection.characters.Select(c => c.activeSelf));
        Engine.Run(0.9f);
        Assert.All(selection.characters, c => Assert.True(c.activeSelf));

        // Mason is tapped first; the Emma tap right after must neither change the saved choice
        // from 3 nor log a second interstitial.
        selection.MasonMethod();
        selection.EmmaMethod();
        Assert.Equal(3, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
        Assert.True(sounds._characterSelection.isPlaying);
        Assert.Single(Engine.log, "AdsController.SHOW_ADMOB_INTERSTITIAL");
        // Mason's figure grows within 0.3 s and the fade is on by 0.7 s. Gameplay then loads
        // between 1.5 s and 1.7 s after the tap.
        Engine.Run(0.3f);
        Assert.True(selection.MasonGO.transform.localScale.x > 1.1f);
        Engine.Run(0.4f);
        Assert.True(fade.enabled);
        LoadsAfter(0.9f, "GameplayCommon");
    }

    [Fact]
    public void LockedCharacterOpensItsMiniGamePopUpInsteadOfPlaying()
    {
        // Only Jason's flag is set. Emma's mini-game button therefore stays visible, and tapping
        // Emma opens her pop-up while the saved character stays at 1.
        MyUtils.SetBool(MyConstants.JASON, true);
        SelectionManager selection = Selection();
        Engine.Run(2f);
        Assert.True(selection.emmaMinigameGO.activeSelf);
        selection.EmmaMethod();
        Assert.True(selection.emmaMiniPopUp.activeSelf);
        Assert.Equal(1, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));

        // Jason plays at once: no pop-up, character 4 saved, and gameplay loaded within 2 s.
        selection.JasonMethod();
        Assert.False(selection.jasonMiniPopUp.activeSelf);
        Assert.Equal(4, MyUtils.GetInt(MyConstants.SELECTED_CHARACTER));
        Engine.Run(2f);
        Assert.Equal("GameplayCommon", Scene());
    }

    NewSelectionManager Carousel()
    {
        Common();
        // Makes Character1 to Character4, all in the given active state.
        GameObject[] Four(bool active) { return Enumerable.Range(1, 4).Select(i => Make("Character" + i, null, active)).ToArray(); }
        return Add<NewSelectionManager>(Make("Carousel"), c =>
        {
            c.playerParent = Make("Row");
            // Lock overlays start shown, blink figures hidden and images without sprites, so
            // Start's reveal of unlocked characters shows in each array.
            c.unlockImages = Four(true);
            c.EyeBlinkCharacters = Four(false);
            c.charImges = Four(true).Select(go => go.AddComponent<Image>()).ToArray();
            c.UnlockCharSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
            // The carousel uses the same overlay whose enabled flag the test reads.
            c._fade = Object.FindObjectOfType<Fade>();
            c.loadingGO = Hidden("Loading");
        });
    }

    [Fact]
    public void CarouselRevealsUnlockedCharactersAndOnlyThoseStartGameplay()
    {
        // Characters 1 and 3 are unlocked. After one step, entries 0 and 2 lose their lock image,
        // start blinking and take their unlocked sprite. Entries 1 and 3 stay locked.
        MyUtils.SetBool(MyConstants.UNLOCK_CHAR_1, true);
        MyUtils.SetBool(MyConstants.UNLOCK_CHAR_3, true);
        NewSelectionManager carousel = Carousel();
        Engine.Step();
        Assert.Equal(new[] { false, true, false, true }, carousel.unlockImages.Select(go => go.activeSelf));
        Assert.Equal(new[] { true, false, true, false }, carousel.EyeBlinkCharacters.Select(go => go.activeSelf));
        Assert.Equal(new[] { true, false, true, false }, carousel.charImges.Select((image, i) => image.sprite == carousel.UnlockCharSprites[i]));

        // The argument counts from 1. Character 2 is locked, so CHARACTER_INT keeps the 1 set at
        // set-up; character 3 is unlocked, so it becomes 3.
        carousel.SelectCharacter(2);
        Assert.Equal(1, MyConstants.CHARACTER_INT);

        carousel.SelectCharacter(3);
        Assert.Equal(3, MyConstants.CHARACTER_INT);
        // An unlocked choice at once fades, shows loading and hides the banner. The loading ad
        // follows by 1.1 s, and the scene loads between 2.9 s and 3.1 s after the choice.
        Assert.True(fade.enabled && carousel.loadingGO.activeSelf && Logged("AdsController.hideBanner"));
        Engine.Run(1.1f);
        Assert.True(Logged("AdsController.LOADING_2"));
        LoadsAfter(1.9f, "GameplayCommon");
    }

    [Fact]
    public void CarouselStopsAtItsEndsAndSlidesOneAtATime()
    {
        NewSelectionManager carousel = Carousel();
        Transform row = carousel.playerParent.transform;
        Engine.Step();
        // Backward at the first position leaves the row at x 0.
        carousel.Backward();
        Engine.Run(1.1f);
        Assert.Equal(0f, row.localPosition.x);
        // Two calls at once and a third 0.5 s later move the row one 750-unit step only, because
        // the second and third arrive while the first slide is still running.
        carousel.Forward();
        carousel.Forward();
        Engine.Run(0.5f);
        carousel.Forward();
        Engine.Run(0.6f);
        Assert.Equal(-750f, row.localPosition.x);
        // Three more slides would reach -3000, but the row stops at -2250, three steps of 750 and
        // the last of four positions.
        for (int i = 0; i < 3; i++)
        {
            carousel.Forward();
            Engine.Run(1.1f);
        }
        Assert.Equal(-2250f, row.localPosition.x);
        // Backward from the end moves one position back to -1500.
        carousel.Backward();
        Engine.Run(1.1f);
        Assert.Equal(-1500f, row.localPosition.x);
    }

    [Fact]
    public void MiniGameSelectionLoadsTheChosenScene()
    {
        // No fields need setting; one step lets the component start before a scene is chosen.
        var selection = Add<MiniGameSelectionManager>(Make("MiniGameSelection"));
        Engine.Step();
        // The named scene is active after a single step.
        selection.MiniGameSelected("MiniGame3");
        Engine.Step();
        Assert.Equal("MiniGame3", Scene());
    }

    [Fact]
    public void PopUpWhooshesInOnEachEnableClosesToZeroAndPlaysItsScene()
    {
        Common();
        // The popup sits at zero scale under a hidden parent; activating the parent is what starts
        // the whoosh-in.
        GameObject parent = Hidden("PopUpParent"), popUp = Make("PopUp", parent);
        popUp.transform.localScale = Vector3.zero;
        PopupParent popup = Add<PopupParent>(parent, p => { p.popUp = popUp; p.parent = parent; });
        parent.SetActive(true);
        // By 0.8 s the popup is at full scale. Closing shrinks it back to zero and hides the
        // parent within 0.7 s.
        Engine.Run(0.8f);
        Assert.Equal(Vector3.one, popUp.transform.localScale);
        popup.CloseButton();
        Engine.Run(0.7f);
        Assert.False(parent.activeSelf);
        Assert.Equal(Vector3.zero, popUp.transform.localScale);

        // Stopping the sound first means the next enable must start it again, showing the whoosh
        // plays on every enable.
        sounds._popupWoosh.Stop();
        parent.SetActive(true);
        Assert.True(sounds._popupWoosh.isPlaying);
        Engine.Run(0.8f);
        // The play button fades at once and loads the named scene 1.4 s to 1.6 s later.
        popup.PlayButton("MiniGame2");
        Assert.True(fade.enabled);
        LoadsAfter(1.5f, "MiniGame2");
    }

    static Pause MakePause()
    {
        // The panel starts hidden with its popup at zero scale; index 2 is the scene Home must
        // load.
        GameObject parent = Hidden("PausePopUp");
        return Add<Pause>(Make("Pause"), p =>
        {
            p.pausePopupParent = parent;
            p.popup = Make("Popup", parent);
            p.popup.transform.localScale = Vector3.zero;
            p.selectionSceneIndex = 2;
        });
    }

    [Fact]
    public void PauseStopsTimeAfterItsPopUpAndResumeOrHomeRestoreIt()
    {
        Ads();
        Pause pause = MakePause();
        Transform popup = pause.popup.transform;
        // After Start has run, the tap asks for the pause ad and shows the panel at once. Time
        // stops only once the popup has grown, by 0.3 s.
        Engine.Step();
        pause.PauseClicked();
        Assert.True(Logged("AdsController.ON_PAUSE") && pause.pausePopupParent.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Vector3.one, popup.localScale);

        // Resume restores time at once. The popup shrinks to zero within 0.4 s, and the panel is
        // hidden by 0.6 s.
        pause.ResumeClick();
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(0.4f);
        Assert.Equal(Vector3.zero, popup.localScale);
        Engine.Run(0.2f);
        Assert.False(pause.pausePopupParent.activeSelf);

        // Resuming 0.1 s into the opening must keep time at 1, even past the 0.3 s point at which
        // the opening would have stopped it.
        pause.PauseClicked();
        Engine.Run(0.1f);
        pause.ResumeClick();
        Engine.Run(0.35f);
        Assert.Equal(1f, Time.timeScale);
        pause.PauseClicked(); // a pause soon after resuming still shows its pop-up
        Engine.Run(0.3f);
        Assert.True(pause.pausePopupParent.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Home restores time at once and loads build index 2 on the next step.
        pause.Home();
        Assert.Equal(1f, Time.timeScale);
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    static Exit MakeExit(bool isMainMenu)
    {
        GameObject parent = Hidden("ExitPopUp");
        return Add<Exit>(Make("Exit"), e =>
        {
            e.exitPopupParent = parent;
            e.popup = Make("Popup", parent);
            e.popup.transform.localScale = Vector3.zero;
            // The button is built in the opposite state to the one Start must leave: inactive on
            // the main menu and active elsewhere, so the first checks show Start switched it.
            e.exitButtonGO = Make("ExitButton", null, !isMainMenu);
            e.isMainMenu = isMainMenu;
        });
    }

    [Fact]
    public void EscapeFromThreeSecondsOpensTheExitPopUpAndStopsTimeYesQuitsNoResumes()
    {
        Ads();
        Exit exit = MakeExit(true);
        Engine.Step();
        Assert.True(exit.exitButtonGO.activeSelf);
        // Escape pressed 2.8 s in is ignored. Pressed after 3 s, it asks for the exit ad and opens
        // the pop-up, and time stops within 0.3 s.
        Engine.Run(2.8f);
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.False(exit.exitPopupParent.activeSelf);
        Engine.Run(0.2f);
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(Logged("AdsController.ON_EXIT") && exit.exitPopupParent.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(0f, Time.timeScale);

        // Yes logs the quit call. No then restores time at once and hides the pop-up within 0.3 s.
        exit.YesClick();
        Assert.Equal("Application.Quit", Engine.log.Last());
        exit.NoClick();
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(0.3f);
        Assert.False(exit.exitPopupParent.activeSelf);
    }

    [Fact]
    public void ExitPopUpClosesWithTimeStillStoppedWhilePauseIsOpen()
    {
        Ads();
        Exit exit = MakeExit(false);
        Pause pause = MakePause();
        Engine.Step();
        // Away from the main menu, Start hides the exit button.
        Assert.False(exit.exitButtonGO.activeSelf);
        // With the pause pop-up open, time is already stopped. Closing the exit pop-up must hide
        // it yet leave time at 0 and the pause panel showing.
        pause.PauseClicked();
        Engine.Run(0.3f);
        exit.ExitClicked();
        Engine.Run(0.3f);
        Assert.Equal(Vector3.one, exit.popup.transform.localScale);

        exit.NoClick();
        Engine.Run(0.6f);
        Assert.False(exit.exitPopupParent.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pausePopupParent.activeSelf);
    }

    [Fact]
    public void SettingButtonSlidesButtonsOutAndBackLockedUntilDoneMusicFlipsAndHomeLoads()
    {
        Common();
        // Only the setting object has a Button; its interactable flag shows whether clicks are
        // locked while the slide runs.
        GameObject setting = Make("Setting"), home = Make("Home"), music = Make("Music");
        Button button = setting.AddComponent<Button>();
        Image musicImage = music.AddComponent<Image>();
        // Two shipped placeholders stand for the scene's music-on and music-off images.
        var settings = Add<SettingButtonsScript>(Make("Settings"), s =>
        {
            // Both music images are loaded by path, and the loaded sprite's name shows which one
            // is in use.
            s.settingBtn = setting;
            s.homeBtn = home;
            s.musicBtn = music;
            s.musicOnLocation = "Common/tempreture";
            s.musicOffLocation = "Common/tray-tempreture";
        });
        // Start shows the music-on image because Common saved sound as on.
        Engine.Step();
        Assert.Equal("tempreture", musicImage.sprite.name);
        // The first click locks the button while home slides to y -107 by 0.3 s and music to y
        // -212 by 0.5 s, when the lock lifts. The second click brings both back to zero within 0.7
        // s.
        settings.settingBtnClick();
        Engine.Run(0.3f);
        Assert.False(button.interactable);
        Assert.Equal(new Vector3(0, -107, 0), home.transform.localPosition);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(0, -212, 0), music.transform.localPosition);
        Assert.True(button.interactable);
        settings.settingBtnClick();
        Engine.Run(0.7f);
        Assert.Equal(Vector3.zero, music.transform.localPosition);

        // Music clears the saved flag and switches to the off image; home loads the named scene on
        // the next step.
        settings.MusicBtnClick();
        Assert.False(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.Equal("tray-tempreture", musicImage.sprite.name);
        settings.HomeButtonClick("MainMenu");
        Engine.Step();
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void SecondSettingsSlidesThreeButtonsSwitchesMusicRatesAndGoesHomeWithoutBanner()
    {
        Common();
        GameObject setting = Make("Setting"), home = Make("Home"), music = Make("Music"), rate = Make("Rate");
        Image musicImage = music.AddComponent<Image>();
        Sprite on = new Sprite(), off = new Sprite();
        var settings = Add<SettingButtonsScript2>(Make("Settings"), s =>
        {
            s.settingBtn = setting;
            s.homeBtn = home;
            s.musicBtn = music;
            s.rateBtn = rate;
            s.musicOnSprite = on;
            s.musicOffSprite = off;
        });
        setting.AddComponent<Button>();
        Engine.Step();
        // One click slides home, music and rate to three separate spots within 0.3 s, and no
        // TweenPosition is left on the rate button.
        settings.settingBtnClick();
        Engine.Run(0.3f);
        Assert.Equal(new Vector3[] { new(0, -125, 0), new(90, -92, 0), new(123, 0, 0) }, new[] { home, music, rate }.Select(b => b.transform.localPosition));
        Assert.Null(rate.GetComponent<TweenPosition>());

        // Music is started first so the toggle can be seen stopping it. Off stops music, clears
        // the flag and shows the off sprite; a second toggle restarts both.
        sounds.PlayBgMusic();
        settings.MusicBtnClick();
        Assert.False(sounds._bgMusic.isPlaying || MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.Same(off, musicImage.sprite);
        settings.MusicBtnClick();
        Assert.True(sounds._bgMusic.isPlaying && MyUtils.GetBool(MyConstants.KEY_SOUND));
        // Rate logs a store URL last. Home's last logged call is the banner hide, and its scene
        // loads a step later.
        settings.RateButtonClick();
        Assert.EndsWith("details?id=com.example.dentalclinic", Engine.log.Last());
        settings.HomeButtonClick("SelectionScreen");
        Assert.Equal("AdsController.hideBanner", Engine.log.Last());
        Engine.Step();
        Assert.Equal("SelectionScreen", Scene());
    }
}
