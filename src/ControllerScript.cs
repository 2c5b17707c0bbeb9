using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match setup shared between scenes: the teams, the tournament flag, scene loading, and the
/// sound and rating settings saved in PlayerPrefs.
/// </summary>
public class ControllerScript
{
	public static string team1 = string.Empty;
	public static int team2;
	public static bool isTorunament;

	// Every team, continent by continent, as LevelSelectionManager lists them.
	public static string[] getArrayOfTeams()
	{
		List<string> teams = new List<string>();
		for (int continent = 0; continent < 6; continent++)
		{
			teams.AddRange(LevelSelectionManager.instance.teamsForContinent(continent));
		}
		return teams.ToArray();
	}

	public static void LoadGamePlayScene()
	{
		Application.LoadLevel("Football_Match");
	}

	public static bool isSoundOn()
	{
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	public static void userHasRatedApp()
	{
		PlayerPrefs.SetInt("Rated", 1);
		PlayerPrefs.Save();
	}
}
