/*
 * Coordinates the gameplay scene: it shows the chosen character, tracks which bottom tool is
 * active, and switches the progress bars, popups and finish screen. currentSelectedTool indexes
 * bottomTools, and toolSelected is a shared busy flag that the tool scripts read and write.
 * GameFinished shows the final popup and records the next character as unlocked. DoneButtonMethod
 * fades out and loads the selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class GameplayMainManager : MonoBehaviour {

	AdsController _adsController;

	SoundController _soundController;

	/// <summary>
	/// Index into bottomTools; NextTool moves it forward by one, and tool scripts compare it with
	/// their own number.
	/// </summary>
	public int currentSelectedTool = 1;

	public GameObject greenOxygen;

	public GameObject[] bottomTools;

	public GameObject mouthWaterGO;

	int characterNumber;

	public GameObject character1;
	public GameObject character2;
	public GameObject character3;
	public GameObject character4;

	public bool toolSelected;
	public GameObject bar1;
	public GameObject bar2;
	public GameObject bar3;
	public GameObject barNew;

	int teethFillingCount;

	public GameObject finalDonePopUp;

	public GameObject particle;

	Fade _fade;

	public GameObject gumInjuryPopup;
	public GameObject bottomToolInjury;

	public TweenScale _tweenInjuryPopup;

	public GameObject loadingGO;

	void Start () {
		FlurryAnalyticsCheck.StartFlurry ("GameplayMain");
		_adsController = FindObjectOfType<AdsController> ();
		_soundController = FindObjectOfType<SoundController> ();
		characterNumber = MyConstants.CHARACTER_INT;
		SelectedPlayer ();
		_fade = FindObjectOfType<Fade> ();
		AdsController._instance.SHOW_BANNER_MIDSCENE1 ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.A)) {
			UnlockCharacter ();
		}
	}

	public void EnableGumInjuryPopup () {
		gumInjuryPopup.SetActive (true);
		bottomToolInjury.SetActive (true);
	}

	public void DisableGumInjuryPopup () {
		StartCoroutine (DisableGumInjuryPopupE ());
	}

	IEnumerator DisableGumInjuryPopupE () {
		_tweenInjuryPopup.PlayReverse ();
		yield return new WaitForSeconds (1f);
		gumInjuryPopup.SetActive (false);
		bottomToolInjury.SetActive (false);
		// Starts the highlight tween on bottomTools[1] and moves it last among its siblings so it
		// draws above the others.
		bottomTools [1].gameObject.SendMessage ("EnableTween");
		bottomTools [1].transform.SetAsLastSibling ();
	}

	/// <summary>
	/// Values other than 1 to 4 activate no character; the other characters stay as set in the
	/// scene.
	/// </summary>
	void SelectedPlayer() {
		if (characterNumber == 1) {
			character1.SetActive (true);
		} else if (characterNumber == 2) {
			character2.SetActive (true);
		} else if (characterNumber == 3) {
			character3.SetActive (true);
		} else if (characterNumber == 4) {
			character4.SetActive (true);
		}
	}

	public void ResetMouthWater() {
		StartCoroutine (ResetMouthE ());
	}

	IEnumerator ResetMouthE() {
		// The integer Random.Range excludes its upper bound, so the wait is 10 to 14 seconds
		// before the 15 s scale back to 1.
		int ran = UnityEngine.Random.Range (10, 15);
		yield return new WaitForSeconds (ran);
		iTween.ScaleTo (mouthWaterGO.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 15f, "islocal", true, "easeType", iTween.EaseType.linear));	
	}

	public void EnableGreenOxygen() {
		greenOxygen.SetActive (true);
	}

	public void DisableGreenOxygen() {
		greenOxygen.SetActive (false);
	}

	public void NextTool() {
		toolSelected = false;
		// Example: from tool 6 it stops the pulse on bottomTools[6] and starts it on
		// bottomTools[7]; currentSelectedTool + 1 must be a valid index.
		bottomTools [currentSelectedTool].GetComponent<TweenScale> ().enabled = false;
		currentSelectedTool++;
		bottomTools [currentSelectedTool].GetComponent<TweenScale> ().enabled = true;
		bottomTools [currentSelectedTool].transform.SetAsLastSibling ();
	}

	public void TeethFilligComplete() {
		teethFillingCount++;
		// The first call only counts; the second and later calls switch to barNew.
		if (teethFillingCount > 1) {
			ActivateBarNew ();
		}
	}

	public void ActivateBarNew() {
		bar1.SetActive (false);
		bar2.SetActive (false);
		bar3.SetActive (false);
		barNew.SetActive (true);
	}

	public void BarNewCompleted() {
		ActivateBar2 ();
	}

	public void ActivateBar2() {
		bar1.SetActive (false);
		bar3.SetActive (false);
		bar2.SetActive (true);
		barNew.SetActive (false);
	}

	public void ActivateBar3() {
		bar1.SetActive (false);
		bar2.SetActive (false);
		bar3.SetActive (true);
		barNew.SetActive (false);
	}


	public void GameFinished() {
		Debug.Log ("appear pop up and show ad");
		particle.SetActive (true);
		finalDonePopUp.SetActive (true);
		AdsController._instance.ON_SUCCESS (); 
		_soundController.PlayGoodJobSound ();
		UnlockCharacter ();
	}

	public void DoneButtonMethod() {
		Exit.stopAtLoading = true;
		FlurryAnalyticsCheck.EndSessionFlurry ();
		_fade.FadeIn ();
		AdsController._instance.hideBanner ();
		loadingGO.SetActive (true);
		StartCoroutine (LoadGameplayE());
	}

	IEnumerator LoadGameplayE() {
		yield return new WaitForSeconds(2.5f);
		// Loaded 2.5 s after the button so the fade and loading screen show first.
		SceneManager.LoadSceneAsync ("SelectionScreen");
	}

	void UnlockCharacter() {
		characterNumber++;
		// Stores the flag for the character after the current one, e.g. playing character 2 sets
		// "UnlockChar3"; each call moves one further.
		MyUtils.SetBool ("UnlockChar" + characterNumber.ToString (), true);
		Debug.Log ("unlock character " +characterNumber + MyUtils.GetBool("UnlockChar"+characterNumber.ToString()));
	}

}
