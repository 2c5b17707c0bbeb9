using UnityEngine;

/// <summary>
/// Fight progress saved in PlayerPrefs.
/// </summary>
public class UFEGameConstants
{
	// The knockout match the player has reached, 0 for the first.
	public static int getKnockoutMatchNumber()
	{
		return PlayerPrefs.GetInt("KnockoutMatchNumber", 0);
	}
}
