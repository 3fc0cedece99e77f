/*
 * Animates one pop-up object in a hole: it rises out of its parent, stays up for a random time,
 * then sinks and destroys itself. A tap reports a hit or a miss to MiniGame3Manager, depending on
 * the object's tag, then plays a bounce and destroys the object. canDisappear ties the two paths
 * together: once a tap clears it, further taps are ignored and the sinking path no longer destroys
 * the object, leaving that to the tap animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class M3_HiddenObjects : MonoBehaviour
{
    /// <summary>
    /// Must carry a MiniGame3Manager component, which Start reads once.
    /// </summary>
    public GameObject gameManager;
    private MiniGame3Manager _miniGame3Manager;
    private bool canDisappear = true;
    private float animTime = 0.3f;
    private Coroutine animationCoroutine;
    // Use this for initialization
    void Start()
    {
        _miniGame3Manager = gameManager.GetComponent<MiniGame3Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {

        }
        if (Input.GetKeyDown(KeyCode.S))
        {

        }
    }

    public void AppearObject()
    {
        animationCoroutine = StartCoroutine(AppearAnimationE());
    }

    public void ObjectPointerDown()
    {
        // Ignores repeat taps once the first one has been counted.
        if (canDisappear)
        {
            if (gameObject.tag == "Mini3_Target")
            {
                _miniGame3Manager.IncreaseScore();
            }
            else if (gameObject.tag == "Mini3_NotTarget")
            {
                _miniGame3Manager.DecreaseScore();
            }
            StartCoroutine(TargetHitE());
        }
    }

    IEnumerator TargetHitE()
    {
        canDisappear = false;
        StopCoroutine(animationCoroutine);
        // Halts any rise or sink in progress and snaps the object back to the hole's opening, so
        // the bounce plays in place.
        iTween.Stop(gameObject, "move");
        transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.05f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        // The whole hit sequence takes 0.05 + 0.1 + 0.1 + 0.1 + 0.2 = 0.55 s before the object is
        // removed.
        Destroy(gameObject);
    }

    IEnumerator AppearAnimationE()
    {
        // Positions are local to the hole the manager parented this to, so -160 starts the object
        // below the opening; the scale reset undoes any change SetParent made to keep the world
        // scale.
        transform.localPosition = new Vector3(0, -160, 0);
        transform.localScale = Vector3.one;
        // ran is 1 to 4, since the upper bound is excluded.
        int ran = Random.Range(1, 5);
        yield return new WaitForSeconds(0.1f);
        // Overshoots to 35 during animTime (0.3 s) and then settles at 0 in 0.1 s.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 35, 0), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(animTime);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Stay times: 1 gives 0.8 s, 2 gives 1.0 s, 3 gives 1.3 s and 4 gives 0.2 s; for example,
        // ran 2 keeps the object up from 0.4 s to 1.4 s after it starts appearing.
        if (ran == 1)
        {
            yield return new WaitForSeconds(0.8f);
        }
        else if (ran == 2)
        {
            yield return new WaitForSeconds(1.0f);
        }
        else if (ran == 3)
        {
            yield return new WaitForSeconds(1.3f);
        }
        else if (ran == 4)
        {
            yield return new WaitForSeconds(0.2f);
        }
        animationCoroutine = StartCoroutine(DisAppearAnimationE());
    }

    IEnumerator DisAppearAnimationE()
    {
        // A tap before this starts leaves canDisappear false, so the coroutine does nothing.
        if (canDisappear)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 35, 0), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.08f);
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, -180, 0), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(animTime);
            // Checked again in case a tap cleared the flag; such a tap also stops this coroutine,
            // and TargetHitE handles the destroy.
            if (canDisappear)
            {
                Destroy(gameObject);
            }
        }
    }
}
