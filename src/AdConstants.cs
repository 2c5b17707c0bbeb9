/// <summary>
/// The ad state that AdController.ChangeState acts on, and the store id of this game.
/// </summary>
public class AdConstants
{
	public enum States { OnMainMenu, OnHalfSummaryMenu, OnPause, OnMoreGames, OnRewarded, OnPlaying };

	public static States currentState;
	// 1 when the banner shows during a match.
	public static int shouldBannerShowInMatch;
	public const string packageName = "com.example.arcadeapp";
}
