/*
 * Shows the splash scene for four seconds, then loads the scene at build index 1. On the first
 * launch, detected by the launched flag reading false, it also seeds default preferences: music
 * and effects on, and character 1 selected and unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{
    void Start()
    {
       

        if (MyUtils.GetBool(MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME) == false) 
        {
            MyUtils.SetBool(MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME, true);

            MyUtils.SetBool(MyConstants.KEY_SOUND, true);
            MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);

            MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 1);        
            MyUtils.SetBool(MyConstants.UNLOCK_CHAR_1, true);
        }
 
        StartCoroutine(LogoDelayE());
    }

    
    void Update()
    {
       
    }
   

    IEnumerator LogoDelayE()
    {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene(1);
    }
}
