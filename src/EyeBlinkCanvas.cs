/*
 * Makes the Image on this object blink in an endless coroutine loop: it shows briefly, hides, then
 * waits a random whole number of seconds. BlinkWithTwo picks a variant that swaps two sprites
 * within each blink. Start caches the Image and starts the loop, and OnEnable restarts it on later
 * activations, because deactivating the GameObject stops its coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EyeBlinkCanvas : MonoBehaviour
{
    Image imgOfEyeBlink;
    int ran;
    public Sprite eyeBlinkSprite1, eyeBlinkSprite2;
    public bool BlinkWithTwo;
    bool isFirstTimeRunningScript = true;

    private void OnEnable()
    {
    
       
        // This is skipped on the first enable, which Unity runs before Start, so the loop never
        // starts twice and never runs before the Image is cached.
        if (!isFirstTimeRunningScript)
        {
            if (BlinkWithTwo)
            {
                StartCoroutine(EyeBlinkAnim2());
            }
            else
            {

                StartCoroutine(EyeBlinkAnimE());
            }
        }
    }

    void Start()
    {
        imgOfEyeBlink = GetComponent<Image>();
        if (BlinkWithTwo)
        {
            StartCoroutine(EyeBlinkAnim2());
        }
        else
        {

            StartCoroutine(EyeBlinkAnimE());
        }

        isFirstTimeRunningScript = false;

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator EyeBlinkAnimE()
    {
        while (true)
        {


            // Integer Random.Range excludes the upper bound, so the pause is 1 or 2 seconds and a
            // full cycle lasts 1.2 to 2.2 seconds.
            ran = Random.Range(1, 3);
            imgOfEyeBlink.enabled = true;
            yield return new WaitForSeconds(0.1f);
            imgOfEyeBlink.enabled = false;
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(ran);

        }
    }

    IEnumerator EyeBlinkAnim2()
    {
        while (true)
        {

            // Here ran is 1, 2 or 3 seconds. Each blink shows eyeBlinkSprite1 for 0.1 s, then
            // eyeBlinkSprite2 for 0.1 s, then hides the Image.
            ran = Random.Range(1, 4);

            imgOfEyeBlink.sprite = eyeBlinkSprite1;
            imgOfEyeBlink.enabled = true;
            yield return new WaitForSeconds(0.1f);
            imgOfEyeBlink.sprite = eyeBlinkSprite2;
            yield return new WaitForSeconds(0.1f);
            imgOfEyeBlink.enabled = false;

            yield return new WaitForSeconds(ran);
        }

    }


}
