using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The boot scene that Unity would load: a main camera, the ad controller tagged UI, the music,
// level selection, the header tagged Header handed to UFEBridgeScript, whose Awake opens the
// first menu. Also the host's click, as a button calls its handler.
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
