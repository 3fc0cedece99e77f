using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NurseStory : MonoBehaviour
{
    public GameObject nurse;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(NurseGoingBackE());
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    IEnumerator NurseGoingBackE()
    {
        yield return new WaitForSeconds(MyConstants.NURSE_ANIM_TIME);

        iTween.MoveTo(nurse.gameObject, iTween.Hash("position", new Vector3(384f, -363f, 0f), "time", 0.4, "islocal", true, "easetype", iTween.EaseType.linear));


        yield return new WaitForSeconds(0.4f);
        gameObject.SetActive(false);

    }
}
