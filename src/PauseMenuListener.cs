/*
 * Drives the pause menu. Opening it freezes time, swaps crowd noise for music and tells the ad
 * controller the game is paused, and resume undoes these and destroys the menu. Ending a match
 * goes through a shared alert dialog whose static confirm event is subscribed here and removed
 * again on destroy. Confirming opens the end-of-match menu for the current mode with the AI as
 * winner.
 */
using UnityEngine;

public class PauseMenuListener : MonoBehaviour
{
	public GameObject pauseBody;
	// Use this for initialization
	void Start()
	{
		Time.timeScale = 0;
		GameObject UI = GameObject.FindGameObjectWithTag("UI");
		if (UI != null)
		{
			AdConstants.currentState = AdConstants.States.OnPause;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
	}

	void Awake()
	{
		SoundEffectManager.instance.stopCrowdSoundBG();
		BackgroundMusicController.instance.play();
	}


	public void ResumeButtonClicked()
	{
		SoundEffectManager.instance.playCrowdSoundBG();
		BackgroundMusicController.instance.stop();
		// Time.timeScale is global, so the game would stay frozen unless it is reset before the
		// menu goes away.
		Time.timeScale = 1.0f;
		Destroy(transform.root.gameObject);
	}

	public void EndMatchButtonClicked()
	{
		// The static event outlives this object, and OnDestroy removes the handler so a later
		// confirm does not reach a destroyed menu.
		AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
		AlertDialogManager.descriptionText = "quitting match will result in loss of match?";
		AlertDialogManager.enableCloseButton = true;
		AlertDialogManager.shouldShowCoinWidget = false;
		Instantiate(Resources.Load("SubMenus/AlertDialog"));



	}

	public void RestartButtonClicked()
	{
		// The time scale carries across scene loads, so it is restored before the gameplay scene
		// reloads.
		Time.timeScale = 1.0f;
		ControllerScript.LoadGamePlayScene();
	}


	void QuitMatchConfirm()
	{
		GameConstants.winner = GameConstants.Winner.AI;
		if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
		{
			Instantiate(Resources.Load("SubMenus/QuickMatchEndMenuManager"));

		}
		else if (GameModeManager.mode == GameModeManager.GameMode.TOURNAMENT)
		{
			Instantiate(Resources.Load("SubMenus/KOMatchEndMenuManager"));

		}
		else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP)
		{
			Instantiate(Resources.Load("SubMenus/WCMatchEndMenuManager"));

		}
		else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
		{
			// Tournament and sudden death share the knockout end menu.
			Instantiate(Resources.Load("SubMenus/KOMatchEndMenuManager"));

		}
		// Unsubscribing here drops the handler at once, before Destroy takes effect at the end of
		// the frame.
		OnDestroy();

		Destroy(transform.root.gameObject);
	}

	void AlertDialogConfirmButtonClicked()
	{
		Debug.Log("onclick Event recieved in button listener");
		QuitMatchConfirm();
	}


	//remove the listensers when this gameobject is destroyed
	void OnDestroy()
	{
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}

	public void MoreGamesButtonClicked()
	{
		GameObject UI = GameObject.FindGameObjectWithTag("UI");
		if (UI != null)
		{
			AdConstants.currentState = AdConstants.States.OnMoreGames;
			UI.GetComponent<AdController>().ChangeState();
		}
	}
}
