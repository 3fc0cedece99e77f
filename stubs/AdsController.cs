// Stand-in for the ad service's controller: it keeps itself across scenes and logs each call the
// game makes, showing no ad.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController _instance;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Show(string call) { Debug.Log("AdsController." + call); }

    public void MAIN_MENU() { Show("MAIN_MENU"); }

    public void LOADING_1() { Show("LOADING_1"); }

    public void LOADING_2() { Show("LOADING_2"); }

    public void SHOW_BANNER_MIDSCENE1() { Show("SHOW_BANNER_MIDSCENE1"); }

    public void hideBanner() { Show("hideBanner"); }

    public void ON_SUCCESS() { Show("ON_SUCCESS"); }

    public void ON_PAUSE() { Show("ON_PAUSE"); }

    public void ON_EXIT() { Show("ON_EXIT"); }

    public void SHOW_ADMOB_INTERSTITIAL() { Show("SHOW_ADMOB_INTERSTITIAL"); }

    public void SHOW_UNITY() { Show("SHOW_UNITY"); }
}
