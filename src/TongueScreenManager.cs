/*
 * Counts bacteria kills on the tongue screen. At the fourth kill it pops the panel up and shrinks
 * it away, hides the tongue background and moves the main manager to the next tool.
 */
using System.Collections;
using UnityEngine;

public class TongueScreenManager : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    private int count;

    public GameObject bgTongue;
    public GameObject tongueScreenPanel;

    void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
        _soundController.PlayPopupWooshSound();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
    }

    void Update()
    {
    }

    public void KilledBacteria()
    {
        count++;
        _soundController.PlayGermsKillingPuchukSound();
        // The equality check means only the fourth kill starts the ending; any later kill just
        // plays the sound.
        if (count == 4)
        {
            StartCoroutine(TongueScreenEndE());
        }
    }

    IEnumerator TongueScreenEndE()
    {
        iTween.ScaleTo(tongueScreenPanel.gameObject,
            iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time",
                0.15f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(.13f);
        bgTongue.SetActive(false);

        iTween.ScaleTo(tongueScreenPanel.gameObject,
            iTween.Hash("scale", new Vector3(0, 0, 0), "time",
                0.7f, "islocal", true, "easetype", iTween.EaseType.linear));

        // NextTool is called as the shrink starts, and the panel is deactivated 0.8 seconds later,
        // just after the 0.7-second shrink ends.
        _gameplayMainManager.NextTool();

        yield return new WaitForSeconds(.8f);
        tongueScreenPanel.SetActive(false);
    }
}
