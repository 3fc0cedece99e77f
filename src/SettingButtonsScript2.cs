/*
 * Drives a settings menu whose home, music and rate buttons slide out of and back into the
 * settings button, and runs the actions behind those buttons. settingBtnClick adds a TweenPosition
 * to each of the three buttons and hooks settigAnimFinish to the rate button's tween.
 * settigAnimFinish re-enables the settings button and removes the tweens once the move ends. The
 * music button's sprite and the background music both follow the KEY_SOUND preference read and
 * written through MyUtils. Playback goes through the SoundController found in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingButtonsScript2 : MonoBehaviour
{
    private SoundController _soundController;
    public GameObject settingBtn;
    public GameObject homeBtn;
    public GameObject musicBtn;
    public GameObject rateBtn;

    /// <summary>
    /// True while the menu is collapsed; each settingBtnClick flips it and picks the direction of
    /// the slide.
    /// </summary>
    bool settingClick = true;

    Image imgMusicBtn;

    public Sprite musicOnSprite;
    public Sprite musicOffSprite; 

    /// <summary>
    /// Picks the music button's sprite from the stored KEY_SOUND preference so the icon matches the
    /// saved state when the scene opens.
    /// </summary>
    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();

        Debug.Log(musicOnSprite);
        imgMusicBtn = musicBtn.GetComponent<Image>();
        imgMusicBtn = musicBtn.GetComponent<Image>();

        imgMusicBtn.sprite = musicOffSprite;
        if (MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
        }
        else if (MyUtils.GetBool(MyConstants.KEY_SOUND) == false)
        {
            imgMusicBtn.sprite = musicOffSprite;
        }
    }

    
    void Update()
    {
        
    }
    
    public void settingBtnClick()
    {
        // Blocks further clicks until settigAnimFinish runs, so a second set of tweens is not
        // added while one set is still moving.
        settingBtn.GetComponent<Button>().interactable = false;

        if(settingClick == true)
        {
            settingClick = false;

            // Expanding: targets are offsets from where each button sits now, all over 0.2
            // seconds. For example, buttons starting at (0, 0) end with home at (0, -125), music
            // at (90, -92) and rate at (123, 0).
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y - 125f);
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;


            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = new Vector2(musicBtn.transform.localPosition.x + 90f, musicBtn.transform.localPosition.y - 92f);
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            rateBtn.AddComponent<TweenPosition>();
            rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().to = new Vector2(rateBtn.transform.localPosition.x + 123f, rateBtn.transform.localPosition.y);
            rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
            rateBtn.GetComponent<TweenPosition>().enabled = true;

            // All three tweens share the same 0.2 second duration, so the rate tween finishing
            // marks the end of the whole move.
            rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            settingClick = true;

            // Collapsing: music and rate return to the settings button's position, while home
            // returns to x = -6 at the settings button's height.
            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(-6f, settingBtn.transform.localPosition.y);
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;


            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            rateBtn.AddComponent<TweenPosition>();
            rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
            rateBtn.GetComponent<TweenPosition>().enabled = true;

            rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
    }

    /// <summary>
    /// Destroying the tweens matters because the next click configures the newly added
    /// TweenPosition through GetComponent, and a leftover one could be the component returned
    /// instead.
    /// </summary>
    public void settigAnimFinish()
    {

        settingBtn.GetComponent<Button>().interactable = true;

        Destroy(homeBtn.GetComponent<TweenPosition>());
        Destroy(musicBtn.GetComponent<TweenPosition>());
        Destroy(rateBtn.GetComponent<TweenPosition>());
    }

    /// <summary>
    /// Hides the banner through the AdsController singleton before leaving, then loads the scene
    /// given by its name.
    /// </summary>
    public void HomeButtonClick(string scene) 
    {
        Exit.stopAtLoading = true;
        AdsController._instance.hideBanner();
        SceneManager.LoadScene(scene); 
    }

    /// <summary>
    /// Toggles the stored music preference. When turning music on, the flag is written before
    /// PlayBgMusic because that method plays only while KEY_SOUND reads true.
    /// </summary>
    public void MusicBtnClick()
    {
        if (MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOffSprite;
            _soundController.StopBgMusic();
            MyUtils.SetBool(MyConstants.KEY_SOUND, false);
        }
        else if (MyUtils.GetBool(MyConstants.KEY_SOUND) == false)
        {
            imgMusicBtn.sprite = musicOnSprite;
            MyUtils.SetBool(MyConstants.KEY_SOUND, true);
            _soundController.PlayBgMusic();
        }
    }

    /// <summary>
    /// Opens the app's store listing through Application.OpenURL.
    /// </summary>
    public void RateButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dentalclinic");
    }
}
