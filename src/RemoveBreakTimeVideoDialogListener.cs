/*
 * Pops up a break-time dialog by growing it from zero over 0.6 s, then pauses the game and tells
 * the ad controller. Closing it or a successful purchase opens the round scoring menu, and
 * destroying it restores normal time.
 */
using UnityEngine;

public class RemoveBreakTimeVideoDialogListener : MonoBehaviour
{
	public GameObject alertBoxBody;
	// Use this for initialization
	void Awake()
	{
		// ignoretimescale lets the grow animation play even if time is already frozen.
		iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true));
		Invoke("pauseGame", 0.6f);
	}

	void Start()
	{

	}

	private void pauseGame()
	{
		GameObject UI = GameObject.FindGameObjectWithTag("UI");
		if (UI != null)
		{
			AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
		Time.timeScale = 0.0f;
	}


	public void closeDialogButtonClicked()
	{
		Instantiate(Resources.Load("SubMenus/RoundUpScoringMenu"));
		Destroy(gameObject.transform.parent.gameObject);
	}

	public void confirmPurchaseButtonClicked()
	{
	}


	public void InappPurchaseSuccessfull(string itemKey)
	{
		if (itemKey.Equals(GameConstants.INAPPKEY_REMOVEADS))
		{
			GameConstants.turnOffAds();
		}
		Instantiate(Resources.Load("SubMenus/RoundUpScoringMenu"));
		Destroy(gameObject.transform.root.gameObject);



	}

	void OnDestroy()
	{
		// Time is restored whichever way the dialog is removed, by closing or by purchase.
		Time.timeScale = 1.0f;
	}
}
