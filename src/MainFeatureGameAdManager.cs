using UnityEngine;

/// <summary>
/// Counts the featured-game ads shown, so each showing picks the next featured game.
/// </summary>
public class MainFeatureGameAdManager : MonoBehaviour
{
	public static int fulladcounter;
}
