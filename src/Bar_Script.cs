/*
 * Builds a three-slot bar at startup: the honey image sits in the centre, and images of two
 * distinct, randomly chosen shelf objects sit to the left and right; a coroutine then slides the
 * bar into view. The shelf list is filled from tagged objects, and the chosen objects' first
 * children are reparented under this bar. Their colliders are enabled so they can be dragged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Bar_Script : MonoBehaviour
{
    private List<GameObject> Shelf_Objects;

    private GameObject object1;
    private GameObject object2;
    private GameObject object3;

    public GameObject honey_shelf;
    public GameObject honey_stick;
    public GameObject honey_bar;
    public GameObject honey_bowl;

    void Start()
    {
        Shelf_Objects = new List<GameObject>();
        GameObject[] go = GameObject.FindGameObjectsWithTag("ShelfObjects");
        foreach (GameObject g in go)
        {
            Shelf_Objects.Add(g);
        }
        // Started before the picks below, but it waits 0.5 seconds first, so the slide begins
        // after the images are placed.
        StartCoroutine("BarSlider", this.gameObject);

        object1 = honey_stick;
        print("Alex:"+ object1.name);
        // Range with integer bounds excludes the upper bound, so only indices 1 to Count-1 are
        // drawn and element 0 is never picked.
        int randomObject1 = UnityEngine.Random.Range(1, Shelf_Objects.Count);
        object2 = Shelf_Objects[randomObject1];
        // Removing the first pick before the second draw keeps object2 and object3 different.
        Shelf_Objects.RemoveAt(randomObject1);

        int randomObject2 = UnityEngine.Random.Range(1, Shelf_Objects.Count);
        object3 = Shelf_Objects[randomObject2];

        Debug.Log("Object1:" + object1.name);
        Debug.Log("Object2:" + object2.name);
        Debug.Log("Object3:" + object3.name);

        //Honey bar image placed in the middle of the bar
        GameObject object_1_IMAGE = honey_bar;
        object_1_IMAGE.transform.SetParent(this.gameObject.transform);
        object_1_IMAGE.transform.GetComponent<Image>().enabled = true;
        object_1_IMAGE.transform.localPosition = new Vector3(0f, 0f, 0f);
        object1.GetComponent<BoxCollider2D>().enabled = true;

        //Bowl image hidden
        honey_bowl.gameObject.transform.GetComponent<Image>().CrossFadeAlpha(0f, 0f, false);

        //Image of object2 placed on the left of the bar
        GameObject object_2_IMAGE = object2.transform.GetChild(0).gameObject;
        object_2_IMAGE.transform.SetParent(this.gameObject.transform);
        object_2_IMAGE.transform.GetComponent<Image>().enabled = true;
        object_2_IMAGE.transform.localPosition = new Vector3(-180f, 0f, 0f);
        object2.GetComponent<BoxCollider2D>().enabled = true;
        // A zero-duration cross-fade to alpha 0 makes the enabled image invisible at once.
        object2.transform.GetChild(0).gameObject.transform.GetComponent<Image>().CrossFadeAlpha(0f, 0f, false);

        //Image of object3 placed on the right of the bar
        GameObject object_3_IMAGE = object3.transform.GetChild(0).gameObject;
        object_3_IMAGE.transform.SetParent(this.gameObject.transform);
        object_3_IMAGE.transform.GetComponent<Image>().enabled = true;
        object_3_IMAGE.transform.localPosition = new Vector3(180f, 0f, 0f);
        object3.transform.GetChild(0).gameObject.transform.GetComponent<Image>().CrossFadeAlpha(0f, 0f, false);
        object3.GetComponent<BoxCollider2D>().enabled = true;
    }
    /// <summary>
    /// Moves the bar to local (0, 425, 0) over one second after a half-second pause.
    /// </summary>
    IEnumerator BarSlider(GameObject bar)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(bar, iTween.Hash(
                "position", new Vector3(0, 425, 0),
                "time", 1,
                 "islocal", true));
    }
}
