/*
 * Plays a looping sprite animation on a UI Image, with every frame lasting 0.1 seconds. After a
 * short delay it steps through frames 0 to 6 and holds for a second. It then ping-pongs frames 7
 * to 9 a random number of times and plays frames 6 back to 0. The coroutine runs until the object
 * is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimation : MonoBehaviour
{

    /// <summary>
    /// Needs at least ten frames, since indices 0 to 9 are read.
    /// </summary>
    public Sprite[] spriteCharacter;
    public Image imgOfThis;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(AnimationE());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator AnimationE()
    {

        yield return new WaitForSeconds(0.1f);

        while (true)
        {
            for(int i = 0;i<7;i++)
            {
                imgOfThis.sprite = spriteCharacter[i];
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(1f);
            for(int j =0;j<Random.Range(1,4);j++)
            {
                for (int i = 7; i <10; i++)
                {
                    imgOfThis.sprite = spriteCharacter[i];
                    yield return new WaitForSeconds(0.1f);
                }
                for (int i = 9; i>6; i--)
                {
                    imgOfThis.sprite = spriteCharacter[i];
                    yield return new WaitForSeconds(0.1f);
                }
            }

            for (int i = 6; i > -1; i--)
            {
                imgOfThis.sprite = spriteCharacter[i];
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
