/*
 * Fades a yellow stain on a tooth as a brush collider passes over it and shows bubbles while
 * brushing. On the 21st brush entry it clears the stain, reports to the brush tool, shows a finish
 * effect and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TeethYellowness : MonoBehaviour
{
    private Image imgOfGO;
    private float imgAlpha = 1f;
    private int collisionCount;
    public GameObject finishParticle;

    private TeethBrushTool _teethBrushTool;
    public GameObject teethBrushToolGO;
    private bool isFinished;
    public GameObject bubbleParticle;
    private Coroutine disableBubbleCoroutine;

    void Start()
    {
        imgOfGO = GetComponent<Image>();
        _teethBrushTool = teethBrushToolGO.GetComponent<TeethBrushTool>();
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethBrush" && collisionCount < 81)
        {
            collisionCount++;

            // Each entry lowers alpha by 0.007, so 20 entries bring it to 0.86; once finished, the
            // alpha is forced to 0.
            imgAlpha -= .007f;
            imgOfGO.color = new Color(1f, 1f, 1f, isFinished ? 0f : imgAlpha);
            // Stopping the pending hide keeps the bubbles on if the brush re-enters within two
            // seconds of leaving.
            if (disableBubbleCoroutine != null) StopCoroutine(disableBubbleCoroutine);
            bubbleParticle.SetActive(true);
            
            // isFinished makes this branch run once; the extra increment only moves the count
            // further toward the 81 cap.
            if (collisionCount > 20 && !isFinished)
            {
                isFinished = true;
                Debug.Log(collisionCount);
                collisionCount++;
                StartCoroutine(TeethCleanE());
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "TeethBrush")
        {
            disableBubbleCoroutine = StartCoroutine(DisableBubbleE());
        }
    }

    IEnumerator DisableBubbleE()
    {
        yield return new WaitForSeconds(2f);
        bubbleParticle.SetActive(false);
    }

    IEnumerator TeethCleanE()
    {
        imgOfGO.color = new Color(1f, 1f, 1f, 0f);
        yield return new WaitForSeconds(.5f);
        _teethBrushTool.OneTeethProcess();

        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2f);
        finishParticle.SetActive(false);
        Destroy(gameObject);
    }
}
