/*
 * Holds tournament state shared through static fields: the current match number, the number of
 * matches and the list of opponents. tournamentRandomTeamSelection fills the list, the title and
 * skill helpers are indexed by match number, and tournamentQuitAndResetStaticVariables empties the
 * list and sets the counter back to zero.
 */
using UnityEngine;
using System.Collections;

public class GameModeManager : MonoBehaviour {

	public static int tournamentMatchNumber = 0;
	public static int tournamentTotalMatches = 4;
	public static ArrayList tornamentPlayingTeams = new ArrayList();

	public enum GameMode {
		QUICK_MATCH,
		TOURNAMENT,
		WORLDCUP,
		LEAGUE,
		SUDDEN_DEATH,
		QUARTERFINAL,
		WCKNOCKOUTS,
        MAP
	};

	public static GameMode mode;

	/// <summary>
	/// matchNumber must be 0 to 3; any other value throws IndexOutOfRangeException.
	/// </summary>
	public static string tournamentMatchTitle ( int matchNumber ) {
		string[] titles = { "Qualifying", "First Round", "Semi Final", "Final" };
		return titles[matchNumber];
	}

	public static string tournamentTeamsSkillLevelPercentage (int matchNumber) {
		// 60%, 70%, 80% and 90% plus a random addition.
		int mainNumber = 60;
		int[] skillLevels = { mainNumber, mainNumber + 10, mainNumber + 20, mainNumber + 30 };
		// The int overload of Random.Range excludes its upper bound, so the addition is 0 to 8;
		// match 2 gives 80 plus that, for example "83%".
		int randomAddition = UnityEngine.Random.Range ( 0, 9 );
		return ""+(skillLevels[matchNumber] + randomAddition)+"%";
	}

	/// <summary>
	/// Draws indices 0 to 8 and recurses, skipping teams already listed and the player's own team,
	/// until the list holds tournamentTotalMatches teams.
	/// </summary>
	public static void tournamentRandomTeamSelection () {
		
		if ( tornamentPlayingTeams == null ) {
			tornamentPlayingTeams = new ArrayList();	
		}
		
		string[] arrayOfTeams = ControllerScript.getArrayOfTeams();
		int randomTeamNumber = Random.Range ( 0, 9 );
		string randomTeam = arrayOfTeams [ randomTeamNumber ];
		
		// Add Team
		if ( !tornamentPlayingTeams.Contains ( randomTeam ) && 
			!randomTeam.Equals(ControllerScript.team1) ) {
			tornamentPlayingTeams.Add(randomTeam);
			Debug.Log ( ControllerScript.team1+" VS "+randomTeam );
			if ( tornamentPlayingTeams.Count < tournamentTotalMatches ) {
				tournamentRandomTeamSelection();	
			}
		}
		else {
			tournamentRandomTeamSelection();
		}
	}

	public static void tournamentQuitAndResetStaticVariables () {
		tornamentPlayingTeams.Clear();
		tournamentMatchNumber = 0;
	}
}
