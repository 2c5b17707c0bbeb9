/*
 * Handles the rate prompt: rating opens the store page for AdConstants.packageName and records it,
 * and either button closes the prompt.
 */
using UnityEngine;

public class RateUsMenuListener : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	public void RateNowButtonClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
		ControllerScript.userHasRatedApp();
		Destroy(transform.root.gameObject);
	}

	public void LaterButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
