/*
 * Fills a progress image by 0.009 every 0.03 seconds: 112 steps, about 3.4 seconds, to reach full,
 * then clamps and stops repeating.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {


	public GameObject GO1, GO2, GO3;
	public UnityEngine.UI.Image TeethFillingImage;


	void Start () {
	
		InvokeRepeating ("FillAmountFunction", 0, 0.03f);
	
	}

	void FillAmountFunction()
	{
		if (TeethFillingImage.fillAmount < 1f)
		{
			TeethFillingImage.fillAmount += 0.009f;
		}
		else
		{
			TeethFillingImage.fillAmount = 1f;
			CancelInvoke("FillAmountFunction");
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// Lights the three objects one at a time 0.2 seconds apart, then turns all off, looping until
	/// the coroutine is stopped.
	/// </summary>
	IEnumerator LoadingE(){
		while(true){
			GO1.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			GO2.SetActive(true);
			yield return new WaitForSeconds(0.2f);		
			GO3.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			GO1.SetActive(false);
			GO2.SetActive(false);		
			GO3.SetActive(false);
			yield return new WaitForSeconds(0.2f);
		}
	}


}
