/*
 * Shows one of three mode panels at start, chosen by the static GameModeManager.mode.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
	public GameObject quickMode, tournamentMode, worldCupMode;
	// Use this for initialization
	void Start()
	{
		if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
		{
			tournamentMode.SetActive(false);
			quickMode.SetActive(true);
			worldCupMode.SetActive(false);
		}
		else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
		{

			// Sudden death reuses the tournament panel, and a mode not tested here, such as
			// TOURNAMENT, leaves all three panels as they were.
			tournamentMode.SetActive(true);
			quickMode.SetActive(false);
			worldCupMode.SetActive(false);
		}
		else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP)
		{
			worldCupMode.SetActive(true);
			quickMode.SetActive(false);
			tournamentMode.SetActive(false);
		}



	}

	// Update is called once per frame
	void Update()
	{

	}
}
