/*
 * Holds shared PlayerPrefs key strings, which are read and written through MyUtils, plus a few
 * shared timing values. Saved data is stored under these strings, so changing one leaves earlier
 * saves under the old key.
 */
using UnityEngine;

public class MyConstants
{
    //This is for sfx
    public static readonly string KEY_SOUND = "keysound";
    public static readonly string SFX_KEY_SOUND = "SfxKeySound";

    //Add to this for local data
    public static readonly string KEY_IS_APP_LAUNCHED_FIRST_TIME = "isapplaunchedfirsttime";
    public static readonly string KEY_NO_ADS = "NoAds";
    public static readonly string LEVEL = "Level";

    /// <summary>
    /// MiniGame4Manager reads this as an int, and its YouWon maps values 1 to 4 onto the character
    /// keys below.
    /// </summary>
    public static readonly string SELECTED_CHARACTER = "SelectedCharacter";

    public static readonly string SELECTED_LEVEL = "SelectedLevel";

    public static readonly string MASON = "Mason";
    public static readonly string EMMA = "Emma";
    public static readonly string JASON = "Jason";
    public static readonly string MARRIE = "Marrie";


    //Add to this for global varibales
    public static readonly float moveBackSpeed = 0.2f;
    public static readonly float moveBackSpeedMain = 0.2f;

    public static readonly string RATE_CLICKED = "RateClicked";

    /// <summary>
    /// This is the number of seconds NurseStory waits before the nurse leaves, and MiniGame4Manager
    /// waits the same time before accepting clicks.
    /// </summary>
    public static readonly float NURSE_ANIM_TIME = 5f;


    /// <summary>
    /// Unlike the fields above, these are not readonly and can be reassigned at runtime.
    /// </summary>
    public static int CHARACTER_INT = 1;

    public static string UNLOCK_CHAR_1 = "UnlockChar1";
    public static string UNLOCK_CHAR_2 = "UnlockChar2";
    public static string UNLOCK_CHAR_3 = "UnlockChar3";
    public static string UNLOCK_CHAR_4 = "UnlockChar4";
}
