using UnityEngine;
using UnityEngine.UI;

// The boot scene that Unity would load: a main camera, the ad controller tagged UI, the music,
// level selection, the header tagged Header handed to UFEBridgeScript, whose Awake opens the
// first menu.
public static class Boot
{
    public static UFEBridgeScript Scene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("UI") { tag = "UI" }.AddComponent<AdController>();
        GameObject music = new GameObject("Background Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusicController>();
        new GameObject("Level Selection").AddComponent<LevelSelectionManager>();
        GameObject header = new GameObject("Header") { tag = "Header" };
        GameObject coins = new GameObject("Coins");
        coins.transform.SetParent(header.transform);
        header.AddComponent<HeaderMenuListener>().coinsText = coins.AddComponent<Text>();
        GameObject bridge = new GameObject("UFE Bridge Script");
        bridge.SetActive(false);
        UFEBridgeScript script = bridge.AddComponent<UFEBridgeScript>();
        script.HeaderMenu = header;
        bridge.SetActive(true);
        return script;
    }
}
