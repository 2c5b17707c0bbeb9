using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes that Unity would load: the boot scene, whose header tagged Header is handed to
// UFEBridgeScript, whose Awake opens the first menu, and the gameplay scene Football_Match. Also
// the host's click, as a button calls its handler.
public static class Boot
{
    public static UFEBridgeScript Scene()
    {
        Application.levels["Football_Match"] = GamePlay;
        PlainObjects();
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

    // The gameplay scene that ControllerScript.LoadGamePlayScene loads: the fight started again
    // with the fighters chosen before, and the mini warm-up intro over it.
    static void GamePlay()
    {
        PlainObjects();
        UFEBridgeScript.instance.fightMenuCalled();
        UFEBridgeScript.instance.StartCoroutine(Intro());
    }

    // The intro comes once the fight has begun: after the battle GUI's first two frames, in which
    // it finds its touch controls, which the intro hides.
    static IEnumerator Intro()
    {
        yield return null;
        yield return null;
        UnityEngine.Object.Instantiate(Resources.Layout("MiniWarmUpMenuListener"));
    }

    // Each scene's main camera, the ad controller tagged UI and the music.
    static void PlainObjects()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("UI") { tag = "UI" }.AddComponent<AdController>();
        GameObject music = new GameObject("Background Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusicController>();
    }

    // Calls a public method without parameters on the named active object; an exception that it
    // throws is logged, as the engine logs one from a lifecycle call, and play goes on.
    public static void Click(string objectName, string methodName)
    {
        GameObject target = GameObject.Find(objectName);
        foreach (Component c in target ? target.GetComponents<Component>() : new Component[0])
        {
            MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method == null) continue;
            try { method.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError("Exception in " + c.GetType().Name + "." + methodName + ": " + e.InnerException); }
            return;
        }
        Console.WriteLine("no such object or public method");
    }
}
