/*
 * Opens a quit popup from a button or the Escape key, scaling it in with unscaled-time tweens and
 * then setting Time.timeScale to 0. Shares static flags with Pause: stopExitPopUp means the pause
 * popup is open, and stopAtLoading blocks Escape until three seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class Exit : MonoBehaviour {
	public GameObject exitPopupParent;
	public GameObject popup;
	public GameObject exitButtonGO;
	public GameObject transBG;
	public bool isMainMenu;
	public static bool stopExitPopUp;
	bool isFirstClick;

	//for stopping exit at the loading of adds

	public static bool stopAtLoading = true;


	void Start(){

		if (isMainMenu) {
		
				exitButtonGO.SetActive (true);
		} else {
		
				exitButtonGO.SetActive (false);
		}
		StartCoroutine (EnableExitClick ());
	}


	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && stopAtLoading == false && Pause.pauseClicked == true)
		{
			ExitClicked ();
		}
	}

	public void ExitClicked()

	{
		AdsController._instance.ON_EXIT();


		transform.SetAsLastSibling ();
		exitPopupParent.SetActive (true);
		iTween.ScaleTo (popup.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));

		StartCoroutine (AnimStopE (0f));
	}
	/// <summary>
	/// The argument becomes the new Time.timeScale; ExitClicked passes 0, and it is applied after a
	/// zero-length wait.
	/// </summary>
	IEnumerator AnimStopE(float time)
	{
		yield return new WaitForSeconds (0f);
		Time.timeScale = time;
	}
	public void YesClick()
		
	{
		Application.Quit ();
	}

	public void NoClick()
		
	{
		if (Pause.pauseClicked == false)
			return;
		
		iTween.ScaleTo (popup.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));


		// With the pause popup open, time stays frozen and the parent hides after 0.5 real
		// seconds; otherwise time resumes and the parent hides at 0.21s, just after the 0.2s tween
		// ends.
		if (stopExitPopUp) {
			StartCoroutine (ExitPopupCloseDelayE ());
		}
		else{

			Time.timeScale = 1f;
			Invoke ("ExitPopupCloseDelay", 0.21f);
		}

	
	}

	void ExitPopupCloseDelay()
	{
		exitPopupParent.SetActive (false);
	}

	IEnumerator ExitPopupCloseDelayE(){

		float start = Time.realtimeSinceStartup;
		// Real time is used because timeScale may be 0 here, and that would stall WaitForSeconds.
		while (Time.realtimeSinceStartup < start + 0.5f)
		{
			yield return null;
		}
	

	
		exitPopupParent.SetActive (false);
	}

	// used to slight delay for exit at loading of ads

	IEnumerator EnableExitClick(){

		Debug.Log (stopAtLoading);

		// This wait uses scaled time, so it only elapses while timeScale is above zero.
		yield return new WaitForSeconds(3f);
		stopAtLoading = false;

	}
}
