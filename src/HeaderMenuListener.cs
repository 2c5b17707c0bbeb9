using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The header bar over the menus; it shows the saved coins.
/// </summary>
public class HeaderMenuListener : MonoBehaviour
{
	public Text coinsText;

	void Start()
	{
		updateCoins();
	}

	public void updateCoins()
	{
		coinsText.text = GameConstants.getCoins().ToString();
	}
}
