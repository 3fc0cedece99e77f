/*
 * Opens a pause popup that scales in and then stops game time, and closes it with Resume or leaves
 * with Home. While the popup is open it sets Exit.stopExitPopUp, so dismissing the exit popup
 * keeps the game frozen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Pause : MonoBehaviour {

	public GameObject pausePopupParent;
	public GameObject popup;
	public GameObject transBG;
	public int selectionSceneIndex;

	public static  bool pauseClicked = true;

	public void PauseClicked()

	{

		AdsController._instance.ON_PAUSE ();

		transform.SetAsLastSibling ();
		pauseClicked = true;
		Exit.stopExitPopUp = true;
		StopAllCoroutines ();
		pausePopupParent.SetActive (true);
		StartCoroutine (PausePopupEnableDelay ());
	}

	IEnumerator PausePopupEnableDelay ()

	{
		iTween.ScaleTo (popup.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
		// This scaled-time wait still runs because timeScale is 1 until the 0.2s scale-in has
		// finished.
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 0f;
	}

	public void ResumeClick()

	{
		Exit.stopExitPopUp = false;
		StopAllCoroutines ();

		// Time is restored before the close coroutine starts, because its scaled 0.5s wait would
		// never end at timeScale 0.
		Time.timeScale = 1f;
		iTween.ScaleTo (popup.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
		StartCoroutine (PausePopUpCloseDelay ());
	}

	IEnumerator PausePopUpCloseDelay(){
		yield return new WaitForSeconds (0.5f);
		pausePopupParent.SetActive (false);
	}

	public void Home()
	{
		Exit.stopExitPopUp = false;
		// This re-arms the Escape block, which the next Exit's Start clears three seconds after it
		// runs.
		Exit.stopAtLoading = true;

		Time.timeScale = 1;

		SceneManager.LoadScene(selectionSceneIndex);
	}
}
