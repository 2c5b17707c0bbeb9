using UnityEngine;

/// <summary>
/// Shared game state. The player's data (name, current fighter, health, stamina, coins) is saved
/// in PlayerPrefs; the rest lives for the session.
/// </summary>
public class GameConstants
{
	public enum Winner { AI };

	public const string INAPPKEY_REMOVEADS = "com.example.arcadeapp.removeads";
	// A fighter's stamina before any upgrade; above 0, or the gauge never fills.
	const float startStamina = 10f;

	public static int MapLevelNo = 1;
	public static float PlayerStamina;
	public static float PlayerStamina2;
	public static int Totalwins;
	public static int LostMatchTutorial;
	public static int wcknockoutMatch;
	public static GameObject CFButtons;
	public static Winner winner;
	public static bool isPinUp, PinUpButtonClick, PinUpCheck, PinUpCheckOneTime;

	public static string getPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName", string.Empty);
	}

	public static string getTempPlayerName()
	{
		return PlayerPrefs.GetString("TempPlayerName", string.Empty);
	}

	// A new player fights as fighter 27, the one the tutorial is made for.
	public static int getCurrentPlayer()
	{
		return PlayerPrefs.GetInt("CurrentPlayer", 27);
	}

	public static float getHealth(int player)
	{
		return PlayerPrefs.GetFloat("Health" + player, UFE.config.characters[player].lifePoints);
	}

	public static void setHealth(int player, float health)
	{
		PlayerPrefs.SetFloat("Health" + player, health);
		PlayerPrefs.Save();
	}

	public static float getStamina(int player)
	{
		return PlayerPrefs.GetFloat("Stamina" + player, startStamina);
	}

	public static void setStamina(int player, float stamina)
	{
		PlayerPrefs.SetFloat("Stamina" + player, stamina);
		PlayerPrefs.Save();
	}

	public static int getCoins()
	{
		return PlayerPrefs.GetInt("Coins", 0);
	}

	public static void updateCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins", coins);
		PlayerPrefs.Save();
	}

	public static void turnOffAds()
	{
		PlayerPrefs.SetInt("AdsOff", 1);
		PlayerPrefs.Save();
	}
}
