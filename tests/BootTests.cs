using UnityEngine;
using Xunit;

public class BootTests : SceneTest
{
    [Fact]
    public void NewPlayerSeesTheProfileMenuAndReturningPlayerTheMainMenu()
    {
        // Boot(null) stands for a new player: the profile menu opens, FirstPlay is set to 1 and no
        // main menu is made.
        Boot(null);
        Assert.NotNull(Root("PlayerProfileMenu(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Assert.Null(Root("MainMenu(Clone)"));

        // Scene.Reset drops every object and clears PlayerPrefs and the prefab cache, so the
        // second boot does not see the first one's menus.
        Scene.Reset();
        UFEBridgeScript bridge = Boot();
        Assert.NotNull(Root("MainMenu(Clone)"));
        Assert.NotNull(Root("UFE Bridge(Clone)"));
        Assert.Same(bridge, UFEBridgeScript.instance);
        NoErrors();
    }

    [Fact]
    public void SecondBridgeScriptDestroysItself()
    {
        UFEBridgeScript first = Boot();
        UFEBridgeScript second = new GameObject("copy").AddComponent<UFEBridgeScript>();
        // One frame runs the lifecycle calls and the end-of-frame destruction, after which the
        // extra bridge compares equal to null.
        Scene.Frame(0.02f);
        Assert.True(second == null);
        Assert.Same(first, UFEBridgeScript.instance);
        // Roots keeps creation order, so only the two clone roots made at boot remain, the bridge
        // first.
        Assert.Equal(new[] { "UFE Bridge(Clone)", "MainMenu(Clone)" }, Scene.Roots().FindAll(go => go.name.EndsWith("(Clone)")).ConvertAll(go => go.name));
    }

    [Fact]
    public void BridgeRoutesToEachMenu()
    {
        UFEBridgeScript bridge = Boot();
        Vector3 start = Camera.main.transform.position;
        GameObject oldBridge = Root("UFE Bridge(Clone)");
        // The camera is moved away first, so the check after mainMenuCalled shows that it was put
        // back where boot left it.
        Camera.main.transform.position = new Vector3(5, 5, 5);
        bridge.mainMenuCalled();
        Scene.Frame(0.02f);
        Assert.Equal(start, Camera.main.transform.position);
        Assert.True(oldBridge == null);
        Assert.NotNull(Root("UFE Bridge(Clone)"));
        Assert.Equal(UFEBridgeScript.MenuState.MAIN_MENU, UFEBridgeScript.state);

        // Map mode makes player 1 human and player 2 the CPU. It clones the map menu prefab unless
        // BackgroundMusicController holds its own, which the second call checks.
        bridge.GoToMapModeScreen();
        Assert.Equal(GameMode.MapMode, UFE.gameMode);
        Assert.False(UFE.GetCPU(1));
        Assert.True(UFE.GetCPU(2));
        Assert.NotNull(Root("MapMenu(Clone)"));
        BackgroundMusicController.instance.MapMenus = new GameObject("Own map menu");
        bridge.GoToMapModeScreen();
        Assert.NotNull(Root("Own map menu(Clone)"));

        // The stored match number 3 becomes the enemy index.
        PlayerPrefs.SetInt("KnockoutMatchNumber", 3);
        bridge.GoToKnockoutModeScreen();
        Assert.Equal(GameMode.KnockoutMode, UFE.gameMode);
        Assert.Equal(3, bridge.enemyIndex);
        Assert.NotNull(Root("SuddenDeathTournament(Clone)"));

        bridge.knockOutMenuCalled();
        Assert.NotNull(Root("KnockoutDialog(Clone)"));

        bridge.versusMenuCalled();
        Assert.Equal(UFEBridgeScript.MenuState.VERSUS_MENU, UFEBridgeScript.state);
        Assert.Equal(GameMode.VersusMode, UFE.gameMode);
        NoErrors();
    }

    [Fact]
    public void EnemyIndexWrapsAndSelectionFillsBothPlayers()
    {
        UFEBridgeScript bridge = Boot();
        // The index wraps at both ends: up from 4 gives 0, and down from 0 gives 4 again.
        bridge.enemyIndex = 4;
        bridge.enemyChangeIndexUp();
        Assert.Equal(0, bridge.enemyIndex);
        Assert.Equal("Fighter0", bridge.enemyName);
        bridge.enemyChangeIndexDown();
        Assert.Equal(4, bridge.enemyIndex);
        Assert.Equal("Player2", bridge.enemyPrefab.tag);

        // selectMyPlayer and selectEnemy fill player1Character and player2Character from
        // UFE.config.characters, the enemy by enemyIndex (index 4 gives characters[4]). Selecting
        // the enemy also hides the bridge root.
        bridge.selectMyPlayer();
        Assert.Same(UFE.config.characters[27], UFE.config.player1Character);
        bridge.selectEnemy();
        Assert.Same(UFE.config.characters[4], UFE.config.player2Character);
        Assert.False(Root("UFE Bridge(Clone)").activeSelf);

        bridge.fightMenuCalled();
        Assert.Equal(UFEBridgeScript.MenuState.FIGHT_MENU, UFEBridgeScript.state);
        Assert.NotNull(GameObject.Find("Player1"));
        Assert.NotNull(GameObject.Find("Player2"));
        Assert.NotNull(Root("BattleGUI(Clone)"));

        bridge.setCameraToInitialPosition();
        Assert.Equal(16f, Camera.main.fieldOfView);
        // Run(1.1f) gives about 33 frames of 1/30 s, enough for the camera to end at the bridge's
        // position.
        Scene.Run(1.1f);
        Assert.Equal(Camera.main.transform.position, bridge.transform.position);
        NoErrors();
    }

    [Fact]
    public void StadiumMenuStartsTheFightAndCloses()
    {
        UFEBridgeScript bridge = Boot();
        StadiumSelectMenu menu = Add<StadiumSelectMenu>();
        global::Boot.Click("StadiumSelectMenu(Clone)", "fightButtonClicked");
        Assert.Single(Debug.lines, l => l.StartsWith("Error: Exception in StadiumSelectMenu.fightButtonClicked"));
        bridge.selectMyPlayer();
        bridge.enemyIndex = 2;
        bridge.selectEnemy();
        global::Boot.Click("StadiumSelectMenu(Clone)", "fightButtonClicked");
        // After a valid choice the click spawns Player2, and one frame later the menu has
        // destroyed itself.
        Scene.Frame(0.02f);
        Assert.NotNull(GameObject.Find("Player2"));
        Assert.True(menu == null);
    }

    [Theory]
    [InlineData(MenuManager.MenuState.MAIN_MENU, "Ann", "Menus/MainMenu", false)]
    [InlineData(MenuManager.MenuState.MAIN_MENU, "", "Menus/PlayerProfileMenu", true)]
    [InlineData(MenuManager.MenuState.FIGHT_MENU, "", "Menus/PlayerProfileMenu", true)]
    [InlineData(MenuManager.MenuState.FIGHT_MENU, "Ann", "Menus/MainMenu", false)]
    [InlineData(MenuManager.MenuState.LANGUAGE_MENU, "Ann", "Menus/PlayerProfileMenu", false)]
    [InlineData(MenuManager.MenuState.SUDDEN_DEATH_MENU, "Ann", "Menus/SuddenDeathTournament", false)]
    [InlineData(MenuManager.MenuState.WORLDCUP_MENU, "Ann", "Menus/wcGroupStage", false)]
    [InlineData(MenuManager.MenuState.WCKNOCKOUTS, "Ann", "Menus/wcKnockOuts", false)]
    [InlineData(MenuManager.MenuState.PLAYER_POSTCUSTOM_MENU, "Ann", "Menus/PostCustomizationMenu", false)]
    [InlineData(MenuManager.MenuState.PLAYER_GYM_MENU, "Ann", "Menus/PlayerGymMenu", false)]
    [InlineData(MenuManager.MenuState.CAREER_MENU, "Ann", "Menus/CareerMenu", false)]
    [InlineData(MenuManager.MenuState.VERSUS_MENU, "Ann", "SubMenus/VersusMenu3d", false)]
    public void MenuManagerOpensTheMenuOfItsState(MenuManager.MenuState state, string name, string path, bool rootDestroyed)
    {
        Boot();
        PlayerPrefs.SetString("PlayerName", name);
        // A knockout match of 0 keeps WORLDCUP_MENU on the group stage; the next test sets 2 to
        // reach the knockouts.
        GameConstants.wcknockoutMatch = 0;
        MenuManager.state = state;
        MenuManager menu = Add<MenuManager>();
        Scene.Frame(0.02f);
        // The expected root is the part of the path after the first slash plus "(Clone)", e.g.
        // "Menus/wcKnockOuts" gives "wcKnockOuts(Clone)". Only an empty name under MAIN_MENU or
        // FIGHT_MENU destroys the manager's object.
        Assert.NotNull(Root(path.Substring(path.IndexOf('/') + 1) + "(Clone)"));
        Assert.Equal(rootDestroyed, menu == null);
        bool adState = state == MenuManager.MenuState.SUDDEN_DEATH_MENU || state == MenuManager.MenuState.WORLDCUP_MENU;
        // Only the sudden death and world cup states should record the OnMainMenu ad state.
        Assert.Equal(adState, Ads().states.Contains(AdConstants.States.OnMainMenu));
    }

    [Fact]
    public void MenuManagerPrefersHeldProfileMenuAndOpensWorldCupKnockouts()
    {
        Boot();
        // A profile menu held by BackgroundMusicController is cloned in place of the prefab.
        BackgroundMusicController.instance.PlayerProfileMenu = new GameObject("Held profile");
        MenuManager.state = MenuManager.MenuState.LANGUAGE_MENU;
        Add<MenuManager>();
        Scene.Frame(0.02f);
        GameConstants.wcknockoutMatch = 2;
        MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
        Add<MenuManager>();
        Scene.Frame(0.02f);
        Assert.NotNull(Root("Held profile(Clone)"));
        Assert.NotNull(Root("wcKnockOuts(Clone)"));
    }

    [Theory]
    [InlineData(GameModeManager.GameMode.QUICK_MATCH, true, false, false)]
    [InlineData(GameModeManager.GameMode.SUDDEN_DEATH, false, true, false)]
    [InlineData(GameModeManager.GameMode.WORLDCUP, false, false, true)]
    [InlineData(GameModeManager.GameMode.TOURNAMENT, true, true, true)]
    public void ModeSelectionShowsThePanelOfTheMode(GameModeManager.GameMode mode, bool quick, bool tournament, bool worldCup)
    {
        GameModeManager.mode = mode;
        ModeSelection panels = Add<ModeSelection>();
        Scene.Frame(0.02f);
        // Tournament mode shows all three panels; every other mode shows only its own.
        Assert.Equal(quick, panels.quickMode.activeSelf);
        Assert.Equal(tournament, panels.tournamentMode.activeSelf);
        Assert.Equal(worldCup, panels.worldCupMode.activeSelf);
    }
}
