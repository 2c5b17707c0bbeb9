using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, fresh PlayerPrefs and the game's starting state.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scene.Reset();
        Debug.lines.Clear();
        UnityEngine.Analytics.Analytics.events.Clear();
        UFE.config = UFE.NewConfig();
        UFE.gameMode = GameMode.VersusMode;
        UFE.timerPaused = UFE.storyModeOpened = false;
        GameConstants.MapLevelNo = 1;
        GameConstants.LostMatchTutorial = 1;
        GameConstants.Totalwins = 1;
        GameConstants.PinUpButtonClick = GameConstants.PinUpCheck = false;
        AdConstants.shouldBannerShowInMatch = 0;
        GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
        GameModeManager.tornamentPlayingTeams.Clear();
        ControllerScript.isTorunament = false;
        ControlFreak2.CF2Input.SetAxis("P1KeyboardHorizontal", 0);
        ControlFreak2.CF2Input.SetAxis("P1KeyboardVertical", 0);
    }

    // The boot scene with a returning player, as the host starts it.
    protected static UFEBridgeScript Boot(string name = "Ann")
    {
        if (name != null) { PlayerPrefs.SetString("PlayerName", name); PlayerPrefs.SetString("TempPlayerName", name); }
        UFEBridgeScript bridge = global::Boot.Scene();
        Scene.Frame(0.02f);
        return bridge;
    }

    // A returning player's fight against the given enemy, started as the warm-up starts it.
    protected static void Fight(int enemy)
    {
        UFEBridgeScript bridge = Boot();
        bridge.selectMyPlayer();
        bridge.enemyIndex = enemy;
        bridge.selectEnemy();
        bridge.fightMenuCalled();
        Scene.Run(0.3f);
    }

    // Instantiates a prefab the way the game opens its menus.
    protected static GameObject Open(string path) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path)); }

    // Puts the script's layout, or an object built from prefab-list lines, into the scene, as the
    // host's add does.
    protected static T Add<T>(string spec = null) where T : Component
    {
        GameObject go = UnityEngine.Object.Instantiate(spec == null ? Resources.Layout(typeof(T).Name) : Resources.Build(spec));
        return go.GetComponentsInChildren<T>()[0];
    }

    protected static GameObject Root(string name) { return Scene.Roots().Find(go => go.name == name); }

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static void Call(object target, string name, params object[] args)
    {
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    protected static AdController Ads() { return GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>(); }

    protected static void NoErrors() { Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error: Exception")); }
}
