/*
 * Sets the reference resolution of each CanvasScaler found at enable time: 1024x840 when
 * banneravailable is true, 1024x768 otherwise. While enabled, it applies the 1024x840 layout again
 * whenever AdmobAdListener raises OnLoadedBannerTrue.
 */
using UnityEngine.UI;
using UnityEngine;


public class BannerCanvasScreenAdjustment : MonoBehaviour
{

    public static bool banneravailable = false;
    CanvasScaler[] scalers;
    public static int bannerHeight;
    public static string statusString;

    void OnEnable()
    {
        // Scalers are collected once per enable, so canvases created later keep their own
        // resolution.
        scalers = FindObjectsOfType<CanvasScaler>();
        if (banneravailable)
        {
            AdjustCanvas();
        }
        else
        {
            AdjustCanvasfull();
        }
        AdmobAdListener.OnLoadedBannerTrue += AdjustCanvas;
    }
    void OnDisable()
    {
        AdmobAdListener.OnLoadedBannerTrue -= AdjustCanvas;
    }

    public void AdjustCanvas()
    {
        foreach (CanvasScaler scaler in scalers)
        {
            scaler.referenceResolution = new Vector2(1024, 840);
        }
    }

    public void AdjustCanvasfull()
    {
        foreach (CanvasScaler scaler in scalers)
        {
            scaler.referenceResolution = new Vector2(1024, 768);
        }
    }
}
