/*
 * Plays the end of the tooth-filling step. After a one-second pause it fills the attached Image
 * from 0 to about 1 in 100 steps, then slides the tray out and destroys it. It then pops the popup
 * up and away and tears down the inner view. The main manager and the hole-removal tool are called
 * in a fixed order near the end, and the hole object is destroyed before them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TeethFillingAnim : MonoBehaviour
{
    private GameplayMainManager _gameplayMainManager;

    private Image imgOfFillingTeeth;
    private float fillAmountTeeth;
    public GameObject popupParent;
    public GameObject transparent;
    public GameObject parentInnveViewTeeth;
    public GameObject trayParent;
    public GameObject teethHole;

    private TeethHoleRemoveTool _teethHoleRemoveTool;
    public GameObject teethHoleRemoveToolGO;

    void Start()
    {
        imgOfFillingTeeth = GetComponent<Image>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        // The coroutine yields before touching any field, so the tool reference assigned on the
        // next line is set before it is used.
        StartCoroutine(TeethFillingE());
        _teethHoleRemoveTool = teethHoleRemoveToolGO.GetComponent<TeethHoleRemoveTool>();
    }

    void Update()
    {
    }

    private IEnumerator TeethFillingE()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 100; i++)
        {
            // Each step adds 0.01, so after 100 steps of about 0.01 seconds the fill is close to
            // 1, though the float sum may not land exactly on 1.
            fillAmountTeeth = fillAmountTeeth + .01f;
            imgOfFillingTeeth.fillAmount = fillAmountTeeth;
            yield return new WaitForSeconds(.01f);
        }

        Debug.Log("done");

        yield return new WaitForSeconds(1f);

        iTween.MoveTo(trayParent.gameObject,
            iTween.Hash("position",
                new Vector3(trayParent.transform.localPosition.x + 70f,
                    trayParent.transform.localPosition.y,
                    trayParent.transform.localPosition.z), "time",
                0.3f, "islocal", true));
        yield return new WaitForSeconds(0.3f);
        // Reads the tray's position after the first nudge, so the net move is roughly 70 right
        // then 540 left, about 470 left of the start.
        iTween.MoveTo(trayParent.gameObject,
            iTween.Hash("position",
                new Vector3(trayParent.transform.localPosition.x - 540f,
                    trayParent.transform.localPosition.y,
                    trayParent.transform.localPosition.z), "time",
                1.2f, "islocal", true));
        yield return new WaitForSeconds(1.4f);
        Destroy(trayParent.gameObject);

        _gameplayMainManager.EnableGreenOxygen();

        iTween.ScaleTo(popupParent.gameObject,
            iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time",
                0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.25f);
        iTween.ScaleTo(popupParent.gameObject,
            iTween.Hash("scale", new Vector3(0, 0, 0), "time",
                0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);
        transparent.SetActive(false);
        Destroy(teethHole.gameObject);

        _teethHoleRemoveTool.EnableTween();
        _gameplayMainManager.TeethFilligComplete();
        yield return new WaitForSeconds(0.2f);
        Destroy(parentInnveViewTeeth.gameObject);
    }
}
