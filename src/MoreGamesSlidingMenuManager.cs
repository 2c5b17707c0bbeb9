/*
 * Drives a sliding side menu that pauses the game while it is open. knobArrowButtonClicked toggles
 * between opening and closing using isMenuOpen. Opening sets timeScale to 0 and slides the panel
 * in with a bounce, and when that tween completes, displayOtherButtons reveals the two buttons and
 * scales them up. Closing resumes time, hides the buttons and slides the panel out. In the
 * Football_Match scene the joystick is hidden while the menu is open.
 */
using UnityEngine;

public class MoreGamesSlidingMenuManager : MonoBehaviour {

	public GameObject slidingBackground;
	public GameObject transparentBackgroudImage;
	public GameObject facebookButton;
	public GameObject rateUsButton;

	private bool isMenuOpen;
	/// <summary>
	/// Only looked up in the Football_Match scene; every use sits behind the same scene check, so
	/// other scenes never touch it.
	/// </summary>
	GameObject joystick;
	void Awake() {
		
		Debug.Log("--->>> "+ Application.loadedLevelName);
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick = GameObject.FindGameObjectWithTag ("MobileJoystick");
		}
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);
		// Snaps the panel to its closed position with zero duration and sets timeScale to 1 at
		// load.
		closeSlidingMenu(false);
	}

	// Use this for initialization
	void Start () {
	
	}

	public void knobArrowButtonClicked() {
		if(isMenuOpen) {
			closeSlidingMenu(true);
		}else{
			openSlidingMenu(true);
		}
	}

	public void facebookButtonClicked() {
	}

	public void rateusButtonClicked() {
		ControllerScript.userHasRatedApp();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arcadeapp");
	}

	void openSlidingMenu(bool animated) {
		Time.timeScale = 0f;
		isMenuOpen 						= true;
		transparentBackgroudImage.SetActive(true);
		float 	menuOpenTime			= 0.7f;

		if(!animated) {
			menuOpenTime = 0.0f;
		}

		// ignoretimescale is needed because timeScale was just set to 0; without it the tween, and
		// so the oncomplete call, would not advance.
		iTween.MoveTo(slidingBackground, iTween.Hash("x",28.18f, "y",0, "z",0, "Time",menuOpenTime, "isLocal",true, "EaseType","easeOutBounce", "oncomplete","displayOtherButtons", "oncompletetarget",gameObject, "ignoretimescale",true));
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive (false);
		}
		
	}

	void closeSlidingMenu(bool animated) {
		Time.timeScale = 1f;
		isMenuOpen	= false;
		transparentBackgroudImage.SetActive(false);
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);

		float 	menuCloseTime			= 0.7f;

		if(!animated) {
			menuCloseTime = 0.0f;
		}
		iTween.MoveTo(slidingBackground, iTween.Hash("x",-334.9f, "y",0, "z",0, "Time",menuCloseTime, "isLocal",true, "EaseType","easeOutBounce", "ignoretimescale",true));
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive (true);
		}
		
	}

	void displayOtherButtons() {
		
		facebookButton.SetActive(true);
		rateUsButton.SetActive(true);

		// ScaleFrom grows each button from zero to its current scale.
		iTween.ScaleFrom(facebookButton,iTween.Hash("x",0, "y",0, "z",0,"Time",0.6f, "isLocal",true,"ignoretimescale",true));
		iTween.ScaleFrom(rateUsButton,iTween.Hash("x",0, "y",0, "z",0,"Time",0.6f, "isLocal",true,"ignoretimescale",true));

	}
	void OnDestroy(){
		if (Application.loadedLevelName.Equals ("Football_Match")) {
			joystick.SetActive (true);
		}
	}

}
