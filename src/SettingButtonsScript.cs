/*
 * Runs a drop-down settings menu and a music toggle. Each settings click adds a fresh
 * TweenPosition to the home and music buttons, sliding them down below the settings button or back
 * onto it. The settings button stays disabled until settigAnimFinish re-enables it and destroys
 * those tweens. The music button shows one of two sprites loaded from Resources and flips the
 * KEY_SOUND flag through MyUtils.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingButtonsScript : MonoBehaviour
{
    SoundController _soundController;
    public GameObject settingBtn, homeBtn, musicBtn;
    /// <summary>
    /// True while the menu is closed; each click flips it, which selects the slide direction.
    /// </summary>
    bool settingClick = true;
    Image imgMusicBtn;
    Sprite musicOnSprite, musicOffSprite;

    public string musicOnLocation, musicOffLocation;

    void Start()
    {
        // A SoundController must exist in the scene, because HomeButtonClick calls it.
        _soundController = FindObjectOfType<SoundController>();

        musicOnSprite = Resources.Load<Sprite>(musicOnLocation);
   
        musicOffSprite = Resources.Load<Sprite>(musicOffLocation);
   
        Debug.Log(musicOnSprite);

        imgMusicBtn = musicBtn.GetComponent<Image>();
        imgMusicBtn = musicBtn.GetComponent<Image>();

        // GetBool returns true only for a stored 1, so when nothing is saved the button starts
        // with the off sprite.
        if(MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
        }
        else if(!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOffSprite;
        }
    
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void settingBtnClick()
    {
        // Disabled first so a click cannot add a second TweenPosition while one is running;
        // settigAnimFinish re-enables it.
        settingBtn.GetComponent<Button>().interactable = false;
        if (settingClick)
        {
            //Setting false
            settingClick = false;

            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            // When opening, home moves 107 units down in 0.2 s, and music moves 212 units down in
            // 0.2 s after a 0.2 s delay, so music finishes last at 0.4 s.
            homeBtn.GetComponent<TweenPosition>().to = new Vector2(homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y - 107f);

            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;                     //0.2
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = new Vector2(musicBtn.transform.localPosition.x, musicBtn.transform.localPosition.y-212f);

            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;                    //0.2
            musicBtn.GetComponent<TweenPosition>().delay = 0.2f;                       //0.2
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            // The finish callback sits on the music tween because that tween ends last in both
            // directions.
            musicBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
        else
        {
            //Setting True
            settingClick = true;


            homeBtn.AddComponent<TweenPosition>();
            homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
            // When closing, home slides onto the settings button after a 0.2 s delay and is done
            // at 0.4 s; music starts after 0.4 s and is done at 0.6 s.
            homeBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
            homeBtn.GetComponent<TweenPosition>().delay = 0.2f;
            homeBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.AddComponent<TweenPosition>();
            musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
            musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
            musicBtn.GetComponent<TweenPosition>().delay = 0.4f;
            musicBtn.GetComponent<TweenPosition>().enabled = true;

            musicBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
        }
    }

    public void settigAnimFinish()
    {
        //Setting button can be clicked
        settingBtn.GetComponent<Button>().interactable = true;


        //Destroy tweenpositon
        Destroy(homeBtn.GetComponent<TweenPosition>());
        // Removing both tweens means the next click's AddComponent and GetComponent calls work on
        // a single new TweenPosition per button.
        Destroy(musicBtn.GetComponent<TweenPosition>());
    }

    public void HomeButtonClick(string scene)
    {
        _soundController.PlayButtonTapSound();
        SceneManager.LoadScene(scene);
    }

    public void MusicBtnClick()
    {
        // Flips the saved flag and shows the matching sprite. A missing key reads as false, so the
        // first tap turns sound on.
        if(MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOffSprite;
            MyUtils.SetBool(MyConstants.KEY_SOUND, false);
        }
        else if(!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            imgMusicBtn.sprite = musicOnSprite;
            MyUtils.SetBool(MyConstants.KEY_SOUND, true);
        }
    }
}
