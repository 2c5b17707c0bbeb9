// Stand-in for the ad service: AdController and AdmobAdListener record and print what they were
// asked. No ad is shown and none is ever paid for.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdController : MonoBehaviour
{
    public bool bannerShown;
    public List<AdConstants.States> states = new List<AdConstants.States>();

    public void ShowBannerAd() { bannerShown = true; Debug.Log("Ads: show banner"); }
    public void HideBannerAd() { bannerShown = false; Debug.Log("Ads: hide banner"); }

    public void ChangeState()
    {
        states.Add(AdConstants.currentState);
        Debug.Log("Ads: state " + AdConstants.currentState);
    }
}

public static class AdmobAdListener
{
    public static event Action OnLoadedBannerTrue;

    // Stand-in only: what the ad network calls when a banner has loaded.
    public static void BannerLoaded() { OnLoadedBannerTrue?.Invoke(); }
}
