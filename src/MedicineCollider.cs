using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MedicineCollider : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        transform.localPosition = new Vector3(4f, 467f, 0f);
        StartCoroutine(RepositionE());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator RepositionE()
    {
        yield return new WaitForSeconds(1f);
        for(int i = 0; i < 5; i++)
        {
            transform.localPosition = new Vector3(4f, 467f, 0f);
            yield return new WaitForSeconds(1f);
        }
    }
}
