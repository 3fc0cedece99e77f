/*
 * Reveals this tooth slot when an object named "5Teeth" enters its trigger. It turns off its own
 * collider so this happens only once, shows its image and pulses its scale. After a pause it
 * slides the tray to local x -615 and advances the game to the next tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethAttach : MonoBehaviour
{
    Image imgOfThis;
    BoxCollider2D _boxCollider2D;
    public GameObject tray;
    private GameplayMainManager _gameplayMainManager;
    // Use this for initialization
    void Start()
    {
        imgOfThis = GetComponent<Image>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "5Teeth")
        {
            _boxCollider2D.enabled = false;
            imgOfThis.enabled = true;
            StartCoroutine(PopE());
        }
    }

    /// <summary>
    /// The pulse takes about 0.26 s and an extra 1 s wait follows it, so NextTool runs roughly 1.26
    /// s after the hit, just as the tray's 0.5 s slide starts.
    /// </summary>
    IEnumerator PopE()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(tray.gameObject, iTween.Hash("position", new Vector3(-615, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        _gameplayMainManager.NextTool();
    }
}
