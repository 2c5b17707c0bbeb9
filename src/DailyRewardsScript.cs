/*
 * Gates a once-a-day reward button on times kept in PlayerPrefs. dayCheck loads the last claim
 * time and the next-reward time. LateUpdate compares the clock with them each frame, either
 * enabling the button or showing a countdown. Claiming stores a new claim time and clearing
 * deletes the keys, and both reload the times through dayCheck.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class DailyRewardsScript : MonoBehaviour
{

	public GameObject dailyChallengeButton;
	bool challengeAccepted;
	string stringDate, stringNextDate;

	System.DateTime nextDate;
	System.DateTime oldDate;
	System.DateTime newDate;
	public Text remainingTime;

	// Start is called before the first frame update
	void Start()
	{
		dailyChallengeButton.GetComponent<Button>().enabled = false;
		dayCheck();

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void dayCheck()
	{
		// With no saved PlayDate the current time is used, so a first run starts a one-day wait
		// rather than offering the reward at once.
		stringDate = PlayerPrefs.GetString("PlayDate", System.DateTime.Now.ToString());
		// Without a stored NextDate the deadline falls back to PlayDate plus one day.
		stringNextDate = PlayerPrefs.GetString("NextDate", (System.DateTime.Parse(stringDate).AddDays(1)).ToString());
		nextDate = System.DateTime.Parse(stringNextDate);
		oldDate = System.DateTime.Parse(stringDate);
	}

	public void LateUpdate()
	{
		newDate = System.DateTime.Now;
		// Days counts whole days only, so 23 h 59 min after the claim gives 0 and the reward stays
		// locked.
		if (((newDate.Subtract(oldDate).Days) >= 1))
		{
			dailyChallengeButton.GetComponent<Button>().enabled = true;
			dailyChallengeButton.GetComponent<Image>().color = Color.white;
			remainingTime.text = "Reward Available";

		}
		else
		{
			System.TimeSpan timediff = nextDate.Subtract(System.DateTime.Now);
			dailyChallengeButton.GetComponent<Button>().enabled = false;
			dailyChallengeButton.GetComponent<Image>().color = Color.grey;
			// Prints each component of the remaining span without padding, e.g. 5 h 3 min 9 s
			// gives "Time : 5 : 3 : 9".
			remainingTime.text = "Time : " + timediff.Hours.ToString("f0") + " : " + timediff.Minutes.ToString("f0") + " : " + timediff.Seconds.ToString("f0");
		}

	}

	public void playDailyChallengeButton()
	{
		Debug.Log("Challenge Accepted : " + challengeAccepted);
		string MyEvent = "DailyBonus";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("DailyBonus_", " Given");
		Analytics.CustomEvent(MyEvent, parameters);
		challengeAccepted = true;

		if (challengeAccepted)
		{
			// newDate holds the time of the last LateUpdate, which becomes the new claim time that
			// dayCheck reloads below.
			string saveNewDate = System.Convert.ToString(newDate);
			PlayerPrefs.SetString("PlayDate", saveNewDate);
		}

		dayCheck();
	}

	public void clearAllRewardsData()
	{
		PlayerPrefs.DeleteKey("PlayDate");
		PlayerPrefs.DeleteKey("NextDate");
		// With both keys gone, dayCheck falls back to the current time, so the one-day wait
		// restarts from now.
		dayCheck();
	}




}
