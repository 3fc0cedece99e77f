/*
 * Flips the attached Image between two loaded sprites every 0.2 seconds until a pointer press
 * clears the loop flag; the flag is only checked after a full cycle, so the loop stops with the
 * second sprite showing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BacteriaAnimation : MonoBehaviour
{
    private Image imgOfObject;
    private Sprite sprite1;
    private Sprite sprite2;
    private bool canAnim = true;

    void Start()
    {
        imgOfObject = GetComponent<Image>();
        sprite1 = Resources.Load<Sprite>("Gameplay/ToungZoom/Bactaria4/4_1");
        sprite2 = Resources.Load<Sprite>("Gameplay/ToungZoom/Bactaria4/4_2");
        StartCoroutine(BacteriaAnimE());
    }

    void Update()
    {
    }

    IEnumerator BacteriaAnimE()
    {
        while (canAnim)
        {
            imgOfObject.sprite = sprite1;

            yield return new WaitForSeconds(.2f);
            imgOfObject.sprite = sprite2;
            yield return new WaitForSeconds(.2f);
        }
    }

    public void ObjectPointerDown()
    {
        canAnim = false;
    }
}
