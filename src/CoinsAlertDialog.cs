using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player how many more coins a purchase needs. Callers set requiredCoins after
/// instantiating the dialog, so Start reads it.
/// </summary>
public class CoinsAlertDialog : MonoBehaviour
{
	public static int requiredCoins;
	public Text description;

	void Start()
	{
		description.text = "You need " + requiredCoins + " more coins.";
	}

	public void closeButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
