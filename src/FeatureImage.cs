/*
 * Shows one cross-promotion game each time its object is enabled. It takes the entry at
 * MainFeatureGameAdManager.fulladcounter, fills the name and images, points the button at the
 * entry's URL, and advances the counter for the next showing. It pauses the game with
 * Time.timeScale set to 0 and records in alreadytimescale whether the game was already paused. On
 * disable it reactivates and clears CrossPromotionManager.nguiElement.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeatureImage : MonoBehaviour
{

    public GameObject itsparent;
    public Button featureButton;
    public GameObject mainImage;
    public GameObject logoImage;
    public Text gameName;
    int index;
    public static bool tk = true;
    string gamename;
    public static bool alreadytimescale;

    void OnEnable()
    {
        // Wraps the counter into 0..totalfeatureimages. For example, with totalfeatureimages 3, a
        // counter of 4 becomes 0.
        MainFeatureGameAdManager.fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;

        if (Application.platform == RuntimePlatform.Android)
        {
            string searchString = "id=";
            // Takes the text after the first "id=" in the entry's URL as the Android package name.
            string packageurl = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url.Substring(CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url.IndexOf(searchString) + searchString.Length);
            // If that app is already installed, it skips ahead by exactly one entry and wraps
            // again; the following entry is not checked.
            if (CrossPromoAdsLoader.checkIfPackageAppIsPresent(packageurl)) {
                MainFeatureGameAdManager.fulladcounter++;
                MainFeatureGameAdManager.fulladcounter %= (CrossPromoAdsLoader.totalfeatureimages + 1);
            }
        }

        index = MainFeatureGameAdManager.fulladcounter;
        string str;
        // When the promoObjects icon is missing, it falls back to the same index in
        // featureImageObjects, and gamename is left unchanged.
        if (CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite != null)
        {
            gameName.text = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            str = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url;
            gamename = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
        }
        else
        {
            gameName.text = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            str = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].url;
        }

        // Clearing first keeps listeners from earlier enables from opening an old URL.
        featureButton.onClick.RemoveAllListeners();
        featureButton.onClick.AddListener(() => HandleClick(str));

        // Advanced after reading, so index still refers to the entry on screen.
        MainFeatureGameAdManager.fulladcounter++;

        if (Time.timeScale == 0)
        {
            alreadytimescale = true;
        }
        else
        {
            alreadytimescale = false;
        }
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        foreach (GameObject go in CrossPromotionManager.nguiElement)
        {
            go.gameObject.SetActive(true);
        }
        CrossPromotionManager.nguiElement.Clear();
    }

    public void onClick_Cancel()
    {
        AnalyticsManager.Instance.HouseAds_SpecificGameEvent_Click(CrossPromoAdsLoader.featureImageObjects[index].name, "Cancel");

    }

    void HandleClick(string str)
    {
        AnalyticsManager.Instance.HouseAds_SpecificGameEvent_Click(CrossPromoAdsLoader.featureImageObjects[index].name, "GoToGame");

        Application.OpenURL(str);
    }
}
