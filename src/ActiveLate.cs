/*
 * Runs a more-games promo panel. Enabling it hides the banner ad through the AdController on the
 * object tagged "UI" and shows BG. Disabling it re-activates every object queued in
 * CrossPromotionManager.nguiElement, empties that list, and shows the banner again only when
 * AdConstants.shouldBannerShowInMatch is 1. Active hides goHide and go, then three seconds later
 * delayActive shows go only on LAN or carrier data reachability.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveLate : MonoBehaviour {
	public GameObject goHide;
	public GameObject go;
    public Button moreGames;
    public int index;
    public Text featureGameName;
    public GameObject BG;
    public GameObject ListGO;

    void OnEnable()
	{
		// Requires an active object tagged "UI" that carries an AdController.
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().HideBannerAd ();
		BG.SetActive(true);

    }
	void OnDisable()
	{
		foreach( GameObject gobj in CrossPromotionManager.nguiElement)
		{
			gobj.gameObject.SetActive(true);
		}
		// Emptied after restoring so the next disable does not re-activate the same objects.
		CrossPromotionManager.nguiElement.Clear ();

		if (AdConstants.shouldBannerShowInMatch == 1)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
		} 
	}
	void Start () {
		
		
    }
    void Active()
	{
		goHide.SetActive (false);
		go.SetActive (false);
		// Invoke looks the method up by its string name, so renaming delayActive breaks this call.
		Invoke ("delayActive", 3);
    }

    void delayActive()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
	        go.SetActive (true);
        }
        else
        {
			go.SetActive (false);
		}
    }
   
    public void FeatureGameOpen()
    {
        // fulladcounter must be a valid index into featureImageObjects; the URL opens only when
        // that entry's icon sprite is non-null.
        if (CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite != null)
        {
            Application.OpenURL(CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].url);
        }
    }

    public void EnableOrDisableMoreGame()
    {
		// Unlike delayActive, this never hides go when offline; it can only turn it on.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			go.SetActive (true);
		} 
	}
	public void onClickMOREGAMES()
	{
		ListGO.SetActive (false);
	}
	void onClickCancelMOREGAMES()
	{
		BG.SetActive (false);
		ListGO.SetActive (false);
	}
}
