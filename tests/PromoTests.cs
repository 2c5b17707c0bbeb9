/*
 * Tests the cross-promotion and store screens: the feature image, the more-games popup and sliding
 * menu, banner-driven canvas scaling, rate and upgrade links, the break-time video dialog and a
 * few small dialogs. The tests read analytics events, opened URLs and ad states recorded by the
 * test environment, and several promo types keep static state such as fulladcounter, nguiElement
 * and alreadytimescale that the tests set first. HueReceiver records the SetHue and SetDragPoint
 * messages a hue picker sends, so the last test can see which object each one reaches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HueReceiver : MonoBehaviour
{
    /// <summary>
    /// Arguments in arrival order, boxed so floats and vectors share one list.
    /// </summary>
    public List<object> got = new List<object>();
    void SetHue(float hue) { got.Add(hue); }
    void SetDragPoint(Vector3 point) { got.Add(point); }
}

public class PromoTests : SceneTest
{
    /// <summary>
    /// Flattens each analytics event to its name and its data values joined by commas, so whole
    /// event sequences compare as strings.
    /// </summary>
    static List<string> Events() { return UnityEngine.Analytics.Analytics.events.ConvertAll(e => e.name + " " + string.Join(",", e.data.Values)); }

    [Fact]
    public void FeatureImageShowsTheNextFeaturedGameAndLinksToIt()
    {
        // With time running when the image opens, it stops time and leaves alreadytimescale false.
        Time.timeScale = 1;
        // A starting counter of 4 leads to feature entry 1 being shown and the counter left at 2.
        MainFeatureGameAdManager.fulladcounter = 4;
        GameObject hidden = new GameObject("hidden");
        hidden.SetActive(false);
        // An inactive object in nguiElement is turned back on, and the list emptied, when the
        // feature image is disabled.
        CrossPromotionManager.nguiElement.Add(hidden);
        FeatureImage feature = Add<FeatureImage>();
        Assert.Equal("Kick Boxing", feature.gameName.text);
        Assert.Same(CrossPromoAdsLoader.featureImageObjects[1].iconSprite, feature.logoImage.GetComponent<Image>().sprite);
        Assert.Equal(2, MainFeatureGameAdManager.fulladcounter);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(FeatureImage.alreadytimescale);
        // The feature button opens that entry's URL; cancel then logs both clicks as HouseAds
        // events under the game name.
        feature.featureButton.onClick.Invoke();
        Assert.Equal(CrossPromoAdsLoader.featureImageObjects[1].url, Application.openedUrls[^1]);
        feature.onClick_Cancel();
        Assert.Equal(new[] { "HouseAds_Kick Boxing GoToGame", "HouseAds_Kick Boxing Cancel" }, Events());

        feature.gameObject.SetActive(false);
        Assert.True(hidden.activeSelf);
        Assert.Empty(CrossPromotionManager.nguiElement);
        // Reopened with time already stopped, the image sets alreadytimescale, shows promo entry
        // 2's icon in the main image, and leaves the counter on a multiple of 3.
        CrossPromoAdsLoader.promoObjects[2].iconSprite = new Sprite();
        feature.gameObject.SetActive(true);
        Assert.True(FeatureImage.alreadytimescale);
        Assert.Same(CrossPromoAdsLoader.promoObjects[2].iconSprite, feature.mainImage.GetComponent<Image>().sprite);
        // The icon is cleared again because promoObjects is static and would otherwise keep the
        // sprite for later tests.
        CrossPromoAdsLoader.promoObjects[2].iconSprite = null;
        Assert.Equal(0, MainFeatureGameAdManager.fulladcounter % 3);
    }

    [Fact]
    public void CrossPromotionRestoresTimeAsItWasAndQuits()
    {
        CrossPromotionManager promo = Add<CrossPromotionManager>();
        // With alreadytimescale set, No leaves time stopped; with it cleared, More and then quit
        // restore time 1, empty nguiElement and quit the application, and disabling the manager
        // also forces time back to 1.
        FeatureImage.alreadytimescale = true;
        promo.NoButtonClicked();
        Assert.Equal(0f, Time.timeScale);
        FeatureImage.alreadytimescale = false;
        promo.MoreButtonClicked();
        CrossPromotionManager.nguiElement.Add(new GameObject());
        promo.onClickQuit();
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(CrossPromotionManager.nguiElement);
        Assert.True(Application.quit);
        Time.timeScale = 0;
        promo.gameObject.SetActive(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "MoreGames Cancel", "MoreGames More", "MoreGames Quit" }, Events());
    }

    [Fact]
    public void ActiveLateHidesTheBannerWhileOpenAndShowsTheButtonOnline()
    {
        Boot();
        ActiveLate more = Add<ActiveLate>();
        // While open, the popup keeps the banner hidden and its background active; Active hides
        // both objects until a check about three seconds later, which shows go only when the
        // network is reachable.
        Assert.False(Ads().bannerShown);
        Assert.True(more.BG.activeSelf);
        Call(more, "Active");
        Assert.False(more.goHide.activeSelf || more.go.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Scene.Run(2.9f);
        Assert.False(more.go.activeSelf);
        Scene.Run(0.2f);
        Assert.True(more.go.activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        Call(more, "Active");
        Scene.Run(3.1f);
        Assert.False(more.go.activeSelf);
        // Offline, EnableOrDisableMoreGame keeps the button hidden.
        more.EnableOrDisableMoreGame();
        Assert.False(more.go.activeSelf);
        // With the counter at 0 the featured game link is entry 0's URL.
        MainFeatureGameAdManager.fulladcounter = 0;
        more.FeatureGameOpen();
        Assert.Equal(CrossPromoAdsLoader.featureImageObjects[0].url, Application.openedUrls[^1]);
        more.onClickMOREGAMES();
        Assert.False(more.ListGO.activeSelf);

        // Disabling with the in-match banner flag at 1 brings the banner back.
        AdConstants.shouldBannerShowInMatch = 1;
        more.gameObject.SetActive(false);
        Assert.True(Ads().bannerShown);
    }

    [Fact]
    public void SlidingMenuPausesWhileOpenAndHidesTheJoystickInTheMatch()
    {
        Fight(2);
        // The menu is tested inside the loaded gameplay scene, where an object tagged
        // MobileJoystick exists.
        ControllerScript.LoadGamePlayScene();
        Scene.Run(5f);
        GameObject joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
        MoreGamesSlidingMenuManager menu = Add<MoreGamesSlidingMenuManager>();
        Scene.Frame(0.02f);
        Assert.Equal(-334.9f, menu.slidingBackground.transform.localPosition.x, 2);
        Assert.Equal(1f, Time.timeScale);
        // Opening pauses time, shows the dim background and hides the joystick; the social buttons
        // appear only once the panel has slid from x -334.9 to 28.18, which is done within 0.8 s.
        menu.knobArrowButtonClicked();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(menu.transparentBackgroudImage.activeSelf);
        Assert.False(joystick.activeSelf);
        Assert.False(menu.facebookButton.activeSelf);
        Scene.Run(0.8f);
        Assert.Equal(28.18f, menu.slidingBackground.transform.localPosition.x, 2);
        Assert.True(menu.facebookButton.activeSelf && menu.rateUsButton.activeSelf);
        // Closing resumes time and hides the buttons again; opening once more and then destroying
        // the menu still leaves the joystick active.
        menu.knobArrowButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.facebookButton.activeSelf || menu.rateUsButton.activeSelf);
        Assert.True(joystick.activeSelf);
        menu.knobArrowButtonClicked();
        UnityEngine.Object.Destroy(menu.gameObject);
        Scene.Frame(0.02f);
        Assert.True(joystick.activeSelf);

        // In the menu scene, rating sets the Rated preference and opens the store details page.
        Application.loadedLevelName = "Menu";
        menu = Add<MoreGamesSlidingMenuManager>();
        menu.rateusButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.arcadeapp", Application.openedUrls[^1]);
    }

    [Fact]
    public void StoreLinksOpenAndRatingIsRecorded()
    {
        OpenUrlOnButtonClick upgrade = Add<OpenUrlOnButtonClick>();
        // The opened link is the store details URL with the component's android id appended.
        upgrade.androidURL = "com.example.other";
        upgrade.SendMessage("OnClick");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.other", Application.openedUrls[^1]);
        RateUsMenuListener rate = Add<RateUsMenuListener>();
        // Rate now opens the store page for the app's package name, records Rated as 1 and closes;
        // later only closes.
        rate.RateNowButtonClicked();
        Scene.Frame(0.02f);
        Assert.Equal("https://play.google.com/store/apps/details?id=" + AdConstants.packageName, Application.openedUrls[^1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.True(rate == null);
        rate = Add<RateUsMenuListener>();
        rate.LaterButtonClicked();
        Scene.Frame(0.02f);
        Assert.True(rate == null);
    }

    [Fact]
    public void CanvasMakesRoomForTheBannerOnceItLoads()
    {
        // Both scalers start at reference height 768, and a loaded banner raises both to 840 while
        // the adjuster is enabled.
        CanvasScaler[] scalers = { Add<CanvasScaler>(), Add<CanvasScaler>() };
        BannerCanvasScreenAdjustment.banneravailable = false;
        BannerCanvasScreenAdjustment adjust = Add<BannerCanvasScreenAdjustment>();
        Assert.All(scalers, s => Assert.Equal(768f, s.referenceResolution.y));
        AdmobAdListener.BannerLoaded();
        Assert.All(scalers, s => Assert.Equal(840f, s.referenceResolution.y));
        // A disabled adjuster ignores the banner event, but enabling it while banneravailable is
        // set applies the 840 height at once and keeps the width.
        adjust.enabled = false;
        scalers[0].referenceResolution = new Vector2(1024, 768);
        AdmobAdListener.BannerLoaded();
        Assert.Equal(768f, scalers[0].referenceResolution.y);
        BannerCanvasScreenAdjustment.banneravailable = true;
        adjust.enabled = true;
        Assert.Equal(new Vector2(1024, 840), scalers[0].referenceResolution);
        adjust.enabled = false;
        // Adding a BannerManager logs the BANNER CALLED error line.
        Add<BannerManager>();
        Assert.Contains("Error: BANNER CALLED", Debug.lines);
    }

    /// <summary>
    /// Builds the break-time dialog on a booted game and checks its opening: the box grows from
    /// scale 0 to 1 within 0.7 s, time stops and the half-summary ad state is entered.
    /// </summary>
    static RemoveBreakTimeVideoDialogListener BreakDialog()
    {
        Boot();
        RemoveBreakTimeVideoDialogListener dialog = Add<RemoveBreakTimeVideoDialogListener>();
        Assert.Equal(Vector3.zero, dialog.alertBoxBody.transform.localScale);
        Scene.Run(0.7f);
        Assert.Equal(Vector3.one, dialog.alertBoxBody.transform.localScale);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(AdConstants.States.OnHalfSummaryMenu, Ads().states);
        return dialog;
    }

    [Theory]
    [InlineData(null, 0)]
    [InlineData("other", 0)]
    [InlineData(GameConstants.INAPPKEY_REMOVEADS, 1)]
    public void BreakDialogClosesIntoTheRoundUpAndRemovesAdsOnlyWhenBought(string item, int adsOff)
    {
        RemoveBreakTimeVideoDialogListener dialog = BreakDialog();
        // Null stands for closing without a purchase; any purchase id goes through the success
        // handler, yet only the remove-ads key sets AdsOff to 1, and every case opens the round-up
        // menu, closes the dialog and restores time.
        if (item == null) dialog.closeDialogButtonClicked();
        else dialog.InappPurchaseSuccessfull(item);
        Scene.Frame(0.02f);
        Assert.NotNull(Root("RoundUpScoringMenu(Clone)"));
        Assert.Null(Root("RemoveBreakTimeVideoDialogListener(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(adsOff, PlayerPrefs.GetInt("AdsOff"));
    }

    [Fact]
    public void SmallDialogsShowTextAppearLateAndPassHues()
    {
        // The static description is copied into the dialog on its first frame.
        NoVideoAlertDialogManager.descriptionText = "No video";
        NoVideoAlertDialogManager noVideo = Add<NoVideoAlertDialogManager>();
        Scene.Frame(0.02f);
        Assert.Equal("No video", noVideo.description.text);
        noVideo.okButtonClicked();
        // AppearAfter keeps go hidden for about two seconds, still hidden at 1.9 s and shown by
        // 2.1 s; by then the earlier ok click has destroyed the no-video dialog.
        AppearAfter appear = Add<AppearAfter>();
        Assert.False(appear.go.activeSelf);
        Scene.Run(1.9f);
        Assert.False(appear.go.activeSelf);
        Scene.Run(0.2f);
        Assert.True(appear.go.activeSelf);
        Assert.True(noVideo == null);

        // The description builds a parent holding a HueReceiver, with a child holding a
        // ColorHuePicker and another HueReceiver.
        HueReceiver sibling = Add<HueReceiver>("Picker parent: HueReceiver\n  Picker: ColorHuePicker HueReceiver");
        GameObject picker = sibling.transform.GetChild(0).gameObject;
        // Dragging to x 0.25 sends hue 0.25 to both the picker and its parent, while SetColor with
        // hue 0.5 sends drag point (0.5, 0, 0) to the picker's own object only.
        picker.SendMessage("OnDrag", new Vector3(0.25f, 0, 0));
        picker.SendMessage("SetColor", new HSBColor { h = 0.5f });
        Assert.Equal(new object[] { 0.25f }, sibling.got);
        Assert.Equal(new object[] { 0.25f, new Vector3(0.5f, 0, 0) }, picker.GetComponent<HueReceiver>().got);
        NoErrors();
    }
}
