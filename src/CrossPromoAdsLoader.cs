using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The featured games: the ones bundled with the game (Resources/FeaturedGames, a name and a store
/// link a line, with blank icons), and the promo entries for the same games, whose icons are
/// downloaded; an entry whose icon never downloaded has none.
/// </summary>
public class CrossPromoAdsLoader : MonoBehaviour
{
	public class PromoObject
	{
		public string name;
		public string url;
		public Sprite iconSprite;
	}

	public static PromoObject[] featureImageObjects;
	public static PromoObject[] promoObjects;
	// The index of the last featured game.
	public static int totalfeatureimages;

	static CrossPromoAdsLoader()
	{
		List<PromoObject> bundled = new List<PromoObject>();
		List<PromoObject> promos = new List<PromoObject>();
		foreach (string line in Resources.Load<TextAsset>("FeaturedGames").text.Split('\n'))
		{
			string[] fields = line.Trim().Split('|');
			if (fields.Length == 2)
			{
				bundled.Add(new PromoObject { name = fields[0], url = fields[1], iconSprite = Resources.Load<Sprite>("FeaturedGames/" + fields[0]) });
				promos.Add(new PromoObject { name = fields[0], url = fields[1] });
			}
		}
		featureImageObjects = bundled.ToArray();
		promoObjects = promos.ToArray();
		totalfeatureimages = featureImageObjects.Length - 1;
	}

	// Whether the game with this store id is installed; no installed games can be seen here.
	public static bool checkIfPackageAppIsPresent(string packageName)
	{
		return false;
	}
}
