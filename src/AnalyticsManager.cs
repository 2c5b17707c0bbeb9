/*
 * Reports more-games, house-ad and rewarded-ad choices to Unity Analytics; every public method
 * funnels into send, which posts a single custom event carrying one key and value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's analytics events, each as one custom event with its parameters.
/// </summary>
public class AnalyticsManager : GenericSingletonClass<AnalyticsManager>
{
	public enum rewardedstate { EXTRA_LIFE };

	public void MoreGamesCancel()
	{
		send("MoreGames", "MoreGames_", "Cancel");
	}

	public void MoreGamesMore()
	{
		send("MoreGames", "MoreGames_", "More");
	}

	public void MoreGamesQuit()
	{
		send("MoreGames", "MoreGames_", "Quit");
	}

	public void HouseAds_SpecificGameEvent_Click(string gameName, string action)
	{
		send("HouseAds_" + gameName, "HouseAds_", action);
	}

	public void rewarded_watch(rewardedstate state)
	{
		send("Rewarded", "Rewarded_", state.ToString());
	}

	/// <summary>
	/// MoreGamesQuit, for example, posts event MoreGames with MoreGames_ set to Quit;
	/// rewarded_watch sends the enum name EXTRA_LIFE.
	/// </summary>
	void send(string eventName, string key, string value)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(key, value);
		Analytics.CustomEvent(eventName, parameters);
	}
}
