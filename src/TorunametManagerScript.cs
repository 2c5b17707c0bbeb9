using UnityEngine;
using System.Collections;

/// <summary>
/// Exists only in tournament mode. It survives scene loads and keeps the list of opponents already
/// picked.
/// </summary>
public class TorunametManagerScript : MonoBehaviour {

	private static TorunametManagerScript mInstance;
	public static TorunametManagerScript instance {
		get {
			if (mInstance == null) {
				Debug.Log ("Instance is null");
			}
			return mInstance;
		}
	}

	private System.Collections.ArrayList arrayOfTeams;
	public static int depthOfTournament = 3; 			// This will store number of matches to complete torunament
	public int tournamentProgressStatus = 1;			// This will store current progress status of tournament

	// Use this for initialization
	public void Awake() {
		// Outside a tournament, the object removes itself before claiming the instance.
		if (!ControllerScript.isTorunament) {
			Destroy(this.gameObject);
			return;
		}
		if (mInstance == null) {
			mInstance = this;
			arrayOfTeams = new System.Collections.ArrayList();
			
			Debug.Log("DontDestroyOnLoad");
			DontDestroyOnLoad (this.gameObject);
			// The first opponent is picked once, when the single instance is created.
			selectRandomTeamsForTournament ();
		}else{
			Debug.Log("DESTROY");
			Destroy(this.gameObject);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// This function will select a random opponent team for tournament that has not been picked yet
	public void selectRandomTeamsForTournament() {
		
		string[] array 						= ControllerScript.getArrayOfTeams();
		// The integer range excludes 9, so only indices 0 to 8 of the team list are picked.
		int randomInteger 					= Random.Range(0,9);
		string randomelyElectedTeam 		= array[randomInteger];
		// Draws again until a team is found that was not picked before and is not team1.
		if (!arrayOfTeams.Contains (randomelyElectedTeam) && !randomelyElectedTeam.Equals(ControllerScript.team1)) {
			arrayOfTeams.Add(randomelyElectedTeam);
			// team2 stores the index, while the picked list stores the name.
			ControllerScript.team2 				= randomInteger;
			Debug.Log(ControllerScript.team1+" VS "+ControllerScript.team2);

		}else {
			selectRandomTeamsForTournament();
		}


	}

}
