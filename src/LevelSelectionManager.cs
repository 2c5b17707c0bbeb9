/*
 * Keeps one persistent instance that holds the current own and opponent country and stores level
 * progress in PlayerPrefs: the chosen own team, the highest unlocked map, the highest unlocked
 * country per map and stars per country. teamsForContinent supplies the country codes that
 * resetLevelData and unlockAllItems walk to clear those keys or set them to their highest values.
 */
using UnityEngine;

public class LevelSelectionManager : MonoBehaviour {

	[HideInInspector]
	public int selectedMapNumber;

	[HideInInspector]
	public int selectedCountryNumber;

	[HideInInspector]
	public string selectedOponentCountry = string.Empty;
	[HideInInspector]
	public string selectedOwnCountry = string.Empty;

	[HideInInspector]
	public int totalNumberOfMaps = 5;
	
	public static LevelSelectionManager instance {
		get {
			return mInstance;
		}
	}

	public void Awake()
	{
		// The first instance becomes the singleton and survives scene loads; any later copy
		// destroys its own GameObject.
		if (!mInstance)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		selectedOwnCountry = selectedOwnTeam ();
	}

	/// <summary>
	/// Continents 0 to 5 map to fixed code lists; any other number yields two empty strings.
	/// </summary>
	public string[] teamsForContinent ( int continent ) {
		switch ( continent ) {
		case 0:
			return new string[] { "USA","MEX" };
		case 1:
			return new string[] { "HON", "CRC", "COL", "ECU", "BRA", "CHI", "URU", "ARG" };
		case 2:
			return new string[] { "ALG", "GHA", "NGA", "CIV", "CMR" };
		case 3:
			return new string[] { "AUS" };
		case 4:
			return new string[] { "IRN", "JPN", "KOR" };
		case 5:
			return new string[] { "RUS","ENG","NED","GER","BEL","FRA","SUI","CRO","BIH","ESP","POR","ITA","GRE" };
		default :
			return new string[] { string.Empty, string.Empty };
		}
	}

	// Selected Own Team
	public string selectedOwnTeam () {
        return PlayerPrefs.GetString("SELECTED_OWN_TEAM", string.Empty);
	}

	// Set selected Own Team
	public void setSelectedOwnTeam ( string teamName ) {
        PlayerPrefs.SetString("SELECTED_OWN_TEAM", teamName);
        PlayerPrefs.Save();
	}

    public int highestUnlockedMap()
    {
        return PlayerPrefs.GetInt("HIGHEST_UNLOCKED_MAP", 0);
	}

    public void setHighestUnlockedMap(int mapNumber)
    {
        PlayerPrefs.SetInt("HIGHEST_UNLOCKED_MAP", mapNumber);
        PlayerPrefs.Save();
    }

    public int highestUnlockedCountryForMap(int mapNumber)
    {

        return PlayerPrefs.GetInt("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, 0);
	}

    public void setHighestUnlockedCountryForMap(int mapNumber, int countryNumber)
    {
        PlayerPrefs.SetInt("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, countryNumber);
        PlayerPrefs.Save();
	}

    public int getStarsForCountry(string countryName)
    {
        return PlayerPrefs.GetInt("STARS_" + countryName, 0);
	}

    public void setStarsForCountry(string countryName ,int stars)
    {

        // Only raises a stored score: saving 2 stars over a stored 3 leaves 3. Unlike the other
        // setters, this one does not call PlayerPrefs.Save.
        if (stars > getStarsForCountry(countryName))
        {
            PlayerPrefs.SetInt("STARS_" + countryName, stars);
        }
    }

    // Reset Level Data
    public void resetLevelData()
    {
        // Clears the fields on the singleton rather than on this object, then deletes every key
        // the other methods write for continents 0 to 5.
        instance.selectedOwnCountry = string.Empty;
        instance.selectedOponentCountry = string.Empty;
        PlayerPrefs.DeleteKey("HIGHEST_UNLOCKED_MAP");
        PlayerPrefs.DeleteKey("SELECTED_OWN_TEAM");
        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.DeleteKey("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + i);
            string[] teams = teamsForContinent(i);
            for (int j = 0; j < teams.Length; j++)
            {
                PlayerPrefs.DeleteKey("STARS_" + teams[j]);
            }
        }
    }

    public void unlockAllItems()
    {
        // The continent index doubles as the map index: for map 5, which has 13 teams, the highest
        // unlocked country becomes 12, and every team gets 3 stars.
        setHighestUnlockedMap(5);
        for (int i = 0; i < 6; i++)
        {
            string[] teams = teamsForContinent(i);
            setHighestUnlockedCountryForMap(i, teams.Length - 1);
            for (int j = 0; j < teams.Length; j++)
            {
                setStarsForCountry(teams[j], 3); 
            }
        }
    }

    private static LevelSelectionManager mInstance = null;
}
