/*
 * Kills a tongue bacterium on the first press. It stops the animator, shows a burst sprite, grows
 * to three times its size, fades out, reports the kill to the tongue screen manager and destroys
 * itself.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TongueBacteria : MonoBehaviour
{
    private TongueScreenManager _tongueScreenManager;
    private Image imgOfObject;
    public Sprite spriteOfPuchukBacteria;
    private Animator anim;
    private bool isKilled;

    void Start()
    {
        _tongueScreenManager = FindObjectOfType<TongueScreenManager>();
        imgOfObject = GetComponent<Image>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
    }

    public void ObjectPointerDown()
    {
        // isKilled stops repeated presses from reporting more than one kill.
        if (!isKilled)
        {
            isKilled = true;
            StartCoroutine(PuchukAnimE());
        }
    }

    IEnumerator PuchukAnimE()
    {
        anim.enabled = false;
        transform.localScale = new Vector3(1f, 1f, 1f);
        imgOfObject.enabled = true;
        transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(.3f);
        imgOfObject.sprite = spriteOfPuchukBacteria;

        iTween.ScaleTo(this.gameObject,
            iTween.Hash("scale", new Vector3(3f, 3f, 3f), "time",
                0.5f, "islocal", true));

        yield return new WaitForSeconds(.6f);
        // The fade ignores time scale. The kill is reported about 0.9 seconds after the press, and
        // the object is destroyed a second later.
        imgOfObject.CrossFadeAlpha(0f, 1f, true);
        _tongueScreenManager.KilledBacteria();
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
