/*
 * A singleton that handles more-games panel events. Cancel, quit and disable each set
 * Time.timeScale to 0 when FeatureImage.alreadytimescale is set and to 1 otherwise. The button
 * handlers also report the choice to AnalyticsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionManager : GenericSingletonClass<CrossPromotionManager>
{

	public GameObject promoGames;
	/// <summary>
	/// Static and shared; ActiveLate re-activates and clears these objects when its panel is
	/// disabled.
	/// </summary>
	public static List <GameObject> nguiElement = new List<GameObject>();
	public void NoButtonClicked()
	{
		if (FeatureImage.alreadytimescale) 
		{
			Time.timeScale = 0;
		} 
		else
		{
			Time.timeScale = 1;
		}
		AnalyticsManager.Instance.MoreGamesCancel ();
    }
    public void MoreButtonClicked()
    {
        AnalyticsManager.Instance.MoreGamesMore();
    }
	public void onClickQuit()
	{
		if (FeatureImage.alreadytimescale) 
		{
			Time.timeScale = 0;
		} 
		else
		{
			Time.timeScale = 1;
		}
		AnalyticsManager.Instance.MoreGamesQuit();
		nguiElement.Clear ();
		Application.Quit();
    }

	private void OnDisable()
	{
		if (FeatureImage.alreadytimescale) 
		{
			Time.timeScale = 0;
		} 
		else
		{
			Time.timeScale = 1;
		}
	}
}
