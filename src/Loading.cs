using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SelfDisableE());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SelfDisableE()
    {
        yield return new WaitForSeconds(5f);
        gameObject.SetActive(false);
    }
}
