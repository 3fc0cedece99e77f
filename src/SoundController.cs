/*
 * Central audio player that survives scene changes and plays each game sound through its own
 * AudioSource. Every effect method checks the SFX_KEY_SOUND preference before playing, while
 * background music checks KEY_SOUND, so the two settings mute independently. Stop methods ignore
 * both flags. Preferences are persisted through MyUtils, so a toggle made here holds for later
 * calls and later scenes. Other scripts reach it by FindObjectOfType or through the static
 * _instance, and keys A, S and D play the tap sound and switch effects off and on.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Each AudioSource is assigned in the Inspector; a source left unassigned fails when its Play
    /// or Stop method is called.
    /// </summary>
    public AudioSource _bgMusic;
    public AudioSource _BPcheckSound;
    public AudioSource _BtnButtonTap;
    public AudioSource _catchingBugs;
    public AudioSource _characterSelection;
    public AudioSource _doneEffect;
    public AudioSource _heartbeat;
    public AudioSource _injection;
    public AudioSource _laser;
    public AudioSource _medicine;
    public AudioSource _oxygenMask;
    public AudioSource _popupWoosh;
    public AudioSource _puttingSkullBack;
    public AudioSource _puttingTeethBack;
    public AudioSource _settingsButtonClicked;
    public AudioSource _teethCleaning;
    public AudioSource _spray;
    public AudioSource _killingGermsPuchuk;
    public AudioSource _teethFilling;
    public AudioSource _teethBrush;
    public AudioSource _goodJob;
    public AudioSource _cream;
    public AudioSource _waterSucking;
    public AudioSource _toolBreakSound;
    public AudioSource _scratchSound;

    /// <summary>
    /// Assigned in Start rather than Awake, so another object's Awake, or a Start that runs earlier
    /// in the same scene load, may still see it unset.
    /// </summary>
    public static SoundController _instance;
    void Awake()
    {
        // Keeps this object alive across scene loads so the controller persists when
        // SceneManager.LoadScene changes scenes.
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        _instance = this;
    }

    /// <summary>
    /// Keyboard shortcuts: A plays the tap sound, S disables effects and D enables them by writing
    /// the SFX flag.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayButtonTapSound();
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            DisableSFXsound();

        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            EnableSFXsound();
        }
    }

    /// <summary>
    /// Only the stored flag changes; effects already playing continue until they end or are
    /// stopped.
    /// </summary>
    public void DisableSFXsound()
    {
        MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, false);
    }

    public void EnableSFXsound()
    {
        MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
    }

    /// <summary>
    /// Plays only while KEY_SOUND reads true, so callers that turn music on must write the flag
    /// first, as EnableBgMusic does.
    /// </summary>
    public void PlayBgMusic()
    {

        if (MyUtils.GetBool(MyConstants.KEY_SOUND) == true)
        {
            _bgMusic.Play();
        }
    }

    /// <summary>
    /// Stops playback without touching the preference, unlike DisableBgMusic, which also stores
    /// false.
    /// </summary>
    public void StopBgMusic()
    {
        _bgMusic.Stop();
    }

    /// <summary>
    /// Stops the music and stores false, so PlayBgMusic calls from other scripts stay silent until
    /// EnableBgMusic or MusicBtnClick turns it back on.
    /// </summary>
    public void DisableBgMusic()
    {
        _bgMusic.Stop();
        MyUtils.SetBool(MyConstants.KEY_SOUND, false);
    }

    /// <summary>
    /// Writes true before calling PlayBgMusic, whose own check would otherwise still see the old
    /// false value.
    /// </summary>
    public void EnableBgMusic()
    {
        MyUtils.SetBool(MyConstants.KEY_SOUND, true);
        PlayBgMusic();
    }

    /// <summary>
    /// Every effect method below follows this pattern: play only if SFX_KEY_SOUND reads true.
    /// AudioSource.Play restarts a source that is already playing from its start.
    /// </summary>
    public void PlayBP_CheckSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _BPcheckSound.Play();
        }
    }

    public void PlayButtonTapSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _BtnButtonTap.Play();
        }
    }

    public void PlayCatchingBugsSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _catchingBugs.Play();
        }
    }

    public void PlayCharacterSelectionSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _characterSelection.Play();
        }
    }

    public void PlayDoneEffectSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _doneEffect.Play();
        }
    }

    public void PlayHeartbeatSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _heartbeat.Play();
        }
    }

    /// <summary>
    /// Stop methods skip the flag check so a sound started before effects were disabled can still
    /// be silenced.
    /// </summary>
    public void StopHeartbeatSound()
    {
        _heartbeat.Stop();
    }

    public void PlayInjectionSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _injection.Play();
        }
    }

    public void PlayLaserSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _laser.Play();
        }
    }

    /// <summary>
    /// Paired with PlayLaserSound so callers can end the laser sound before its clip finishes.
    /// </summary>
    public void StopLaserSound()
    {
        _laser.Stop();
    }

    public void PlayMedicineSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _medicine.Play();
        }
    }

    public void PlayOxygenMaskSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _oxygenMask.Play();
        }
    }

    public void StopOxygenMaskSound()
    {
        _oxygenMask.Stop();
    }

    public void PlayPopupWooshSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _popupWoosh.Play();
        }
    }

    public void PlayPuttingSkullBackSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _puttingSkullBack.Play();
        }
    }

    public void PlayPuttingTeethBackSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _puttingTeethBack.Play();
        }
    }

    public void PlaySettingButtonClickedSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _settingsButtonClicked.Play();
        }
    }

    public void PlayTeethCleaningSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _teethCleaning.Play();
        }
    }

    public void StopTeethCleaningSound()
    {
        _teethCleaning.Stop();
    }

    public void PlaySpraySound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _spray.Play();
        }
    }

    

    public void PlayTeethFillingSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _teethFilling.Play();
        }
    }

    /// <summary>
    /// Like the other Stop methods, this works whatever the SFX flag says, so a filling sound never
    /// stays on after muting.
    /// </summary>
    public void StopTeethFillingSound()
    {
        _teethFilling.Stop();
    }

    public void PlayTeethBrushSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _teethBrush.Play();
        }
    }

    public void StopTeethBrushSound()
    {
        _teethBrush.Stop();
    }

    public void PlayGoodJobSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _goodJob.Play();
        }
    }

    public void PlayCreamSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _cream.Play();
        }
    }

    public void PlayWaterSuckingSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _waterSucking.Play();
        }
    }

    public void StopWaterSuckingSound()
    {
        _waterSucking.Stop();
    }

    /// <summary>
    /// Plays the _killingGermsPuchuk source; the method name orders its words differently from the
    /// field.
    /// </summary>
    public void PlayGermsKillingPuchukSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _killingGermsPuchuk.Play();
        }
    }

    public void PlayToolBreakSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _toolBreakSound.Play();
        }
    }

    /// <summary>
    /// Last of the effect players; like the others, it does nothing while effects are disabled.
    /// </summary>
    public void PlayScratchSound()
    {
        if (MyUtils.GetBool(MyConstants.SFX_KEY_SOUND) == true)
        {
            _scratchSound.Play();
        }
    }

}
