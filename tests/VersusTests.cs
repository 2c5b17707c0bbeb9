/*
 * Drives the versus menu, the warm-up and the mini warm-up through the scene harness, asserting
 * names, stat bars, coins, dialogs and where each button leads. Each versus test boots as the
 * returning player Ann, sets the mode, opens the menu prefab and lets one frame run before
 * checking. Timed steps such as tutorial messages, warm-up camera stages and the ad pause are
 * checked by advancing simulated seconds with Scene.Run to set points, so the run lengths matter.
 * The tests share static game state that the base constructor resets, which is why parallel runs
 * are disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VersusTests : SceneTest
{
    /// <summary>
    /// The mode is set after Boot but before the prefab is opened, and the menu only takes effect
    /// after the following frame. The enemy index 3 is only a starting value: the tests show the
    /// menu replacing it by mode.
    /// </summary>
    static VersusMenuListener OpenVersus(GameMode mode)
    {
        UFEBridgeScript bridge = Boot();
        UFE.gameMode = mode;
        bridge.enemyIndex = 3;
        VersusMenuListener menu = Open("SubMenus/VersusMenu3d").GetComponent<VersusMenuListener>();
        Scene.Frame(0.02f);
        return menu;
    }

    [Fact]
    public void MapModeVersusMenuShowsBothFightersAndTheirStats()
    {
        // Map level 10 leads to enemy 10, and the stored Health27 becomes the lifePoints of
        // character 27, the player's fighter. The expected health fills fit life over 5000 (2500
        // gives 0.5, 900 gives 0.18). Enemy life 900 is 500 + 40 * 10, the map-mode rule from the
        // theory below.
        GameConstants.MapLevelNo = 10;
        PlayerPrefs.SetInt("FirstPlay", 1);
        PlayerPrefs.SetFloat("Health27", 2500);
        VersusMenuListener menu = OpenVersus(GameMode.MapMode);
        Assert.Equal(10, UFEBridgeScript.instance.enemyIndex);
        Assert.Equal("Ann", menu.player1Name.text);
        Assert.Equal("Fighter10", menu.player2Name.text);
        Assert.Same(UFE.config.characters[27], UFE.config.player1Character);
        // Only the player's character is chosen here; player 2 stays null until the warm-up ends,
        // as the next-match test shows.
        Assert.Null(UFE.config.player2Character);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player1"));
        Assert.Equal(new Vector3(0.53f, 0.99f, -10.1f), GameObject.FindGameObjectWithTag("Player2").transform.localPosition);
        Assert.Equal(2500f, UFE.config.player1Character.lifePoints);
        Assert.Equal(900f, UFE.config.characters[10].lifePoints);
        Assert.Equal(300f, UFE.config.characters[10].maxGaugePoints);
        Assert.Equal(0.5f, menu.ownhealth.fillAmount, 3);
        Assert.Equal(0.1f, menu.ownGauge.fillAmount, 3);
        Assert.Equal(0.18f, menu.enemyHealth.fillAmount, 3);
        Assert.Equal(0.15f, menu.enemyGauge.fillAmount, 3);
        Assert.Equal("", menu.instructionText.text);
        Assert.True(BackgroundMusicController.instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(menu.PointArrow.enabled);
        Assert.Same(menu.TutorialImage.transform, menu.FightButton.transform.parent);
        Assert.False(menu.SkipButton.activeSelf);
        NoErrors();
    }

    /// <summary>
    /// Expected life per mode: map mode 500 + 40 * level (level 22 gives 1380), knockout 500 + 100
    /// * enemy (enemy 3 gives 800), and versus mode a fixed 1000. The instruction text is set only
    /// in versus mode.
    /// </summary>
    [Theory]
    [InlineData(GameMode.MapMode, 22, 5, 500 + 40 * 22)]
    [InlineData(GameMode.KnockoutMode, 1, 3, 500 + 100 * 3)]
    [InlineData(GameMode.VersusMode, 1, 1, 1000)]
    public void EnemyAndItsLifeFollowTheMode(GameMode mode, int level, int enemy, float life)
    {
        GameConstants.MapLevelNo = level;
        PlayerPrefs.SetInt("KnockoutMatchNumber", 2);
        VersusMenuListener menu = OpenVersus(mode);
        Assert.Equal(enemy, UFEBridgeScript.instance.enemyIndex);
        Assert.Equal(life, UFE.config.characters[enemy].lifePoints);
        Assert.Equal(mode == GameMode.VersusMode ? "VERSUS MENU" : "", menu.instructionText.text);
    }

    [Fact]
    public void EnemySharingThePlayersPrefabIsReplaced()
    {
        // Enemy 1, the versus-mode default, is given the player's prefab, so the menu has to pick
        // another fighter; the test expects 26.
        UFE.config.characters[1].characterPrefab = UFE.config.characters[27].characterPrefab;
        OpenVersus(GameMode.VersusMode);
        Assert.Equal(26, UFEBridgeScript.instance.enemyIndex);
    }

    [Fact]
    public void LostMatchTutorialShowsItsMessagesUntilSkipped()
    {
        // Level 3 of the lost-match tutorial shows the overlay. Its first message is due by 1.1 s
        // and the second by 5.1 s, and skipping moves the counter on to 4.
        GameConstants.LostMatchTutorial = 3;
        VersusMenuListener menu = OpenVersus(GameMode.VersusMode);
        Assert.True(menu.TutorialImage.enabled);
        Assert.True(menu.SkipButton.activeSelf);
        Scene.Run(1.1f);
        Assert.Equal("Opponent giving tough time?", menu.TutorialMessage.text);
        Scene.Run(4f);
        Assert.Equal("Why don't you upgrade your Health and power?", menu.TutorialMessage.text);
        menu.OnSkipLostTutorial();
        Assert.False(menu.TutorialImage.enabled);
        Assert.False(menu.SkipButton.activeSelf);
        Assert.Equal(4, GameConstants.LostMatchTutorial);
    }

    [Fact]
    public void EnemyCyclesAndBackReturnsByMode()
    {
        // MapLevelNo is reset to 1 by the base class, so one step up gives Fighter2. Two steps
        // down, each followed by a frame, give Fighter0.
        VersusMenuListener menu = OpenVersus(GameMode.MapMode);
        menu.changeEnemyIndexUp();
        Assert.Equal("Fighter2", menu.player2Name.text);
        menu.changeEnemyIndexDown();
        Scene.Frame(0.02f);
        menu.changeEnemyIndexDown();
        Scene.Frame(0.02f);
        Assert.Equal("Fighter0", menu.player2Name.text);
        // Back in map mode returns to the map menu and removes both preview fighters. Unity's
        // overloaded == reports the destroyed menu as null.
        menu.backButtonClicked();
        Scene.Frame(0.02f);
        Assert.NotNull(Root("MapMenu(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player1"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player2"));
        Assert.True(menu == null);

        // Back leads to a different screen in each mode: the tournament screen in knockout mode
        // and the main-menu state, after a frame, in versus mode.
        OpenVersus(GameMode.KnockoutMode).backButtonClicked();
        Assert.NotNull(Root("SuddenDeathTournament(Clone)"));
        OpenVersus(GameMode.VersusMode).backButtonClicked();
        Scene.Frame(0.02f);
        Assert.Equal(UFEBridgeScript.MenuState.MAIN_MENU, UFEBridgeScript.state);
    }

    [Fact]
    public void UpgradesCostCoinsAndNeedEnough()
    {
        // updateCoins sets the balance rather than adding to it, as the later checks show (set to
        // 100, then 0 after a 100-coin upgrade). A health upgrade costs 50 and takes Health27 from
        // 1000 to 1050, so the fill is 0.21.
        GameConstants.updateCoins(130);
        VersusMenuListener menu = OpenVersus(GameMode.VersusMode);
        Text coins = GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().coinsText;
        Assert.Equal("130", coins.text);
        menu.addHealth();
        Assert.Equal(1050f, PlayerPrefs.GetFloat("Health27"));
        Assert.Equal(80, GameConstants.getCoins());
        Assert.Equal("80", coins.text);
        Assert.Equal(0.21f, menu.ownhealth.fillAmount, 3);
        Assert.Equal("Health Increased! 50 coins deducted.", AlertDialogManager.descriptionText);
        Scene.Frame(0.02f);
        Assert.Equal(AlertDialogManager.descriptionText, Root("AlertDialog(Clone)").GetComponent<AlertDialogManager>().description.text);

        // A power upgrade costs 100. With 80 coins the coins dialog reports the 20 still needed,
        // and no coins are taken.
        menu.addPower();
        Scene.Frame(0.02f);
        Assert.Equal("You need 20 more coins.", Root("CoinsAlertDialog(Clone)").GetComponent<CoinsAlertDialog>().description.text);
        Assert.Equal(80, GameConstants.getCoins());

        GameConstants.updateCoins(100);
        menu.addPower();
        // Power raises Stamina27 to 12, which the test expects to show as a gauge fill of 0.12.
        Assert.Equal(12f, PlayerPrefs.GetFloat("Stamina27"));
        Assert.Equal(0, GameConstants.getCoins());
        Assert.Equal(0.12f, menu.ownGauge.fillAmount, 3);
        Assert.Equal("Power Increased! 100 coins deducted.", AlertDialogManager.descriptionText);

        GameConstants.updateCoins(1000);
        // A full health bar blocks the purchase, so the 1000 coins stay untouched.
        menu.ownhealth.fillAmount = 1;
        menu.addHealth();
        Assert.Equal(1000, GameConstants.getCoins());
    }

    [Fact]
    public void NextMatchPlaysTheWarmUpIntoTheFight()
    {
        // Next match marks FirstPlay as 2 and loads the warm-up, whose StageNumber picks both the
        // stage prefab and the skybox. The header is hidden and the crowd clip replaces the music.
        VersusMenuListener menu = OpenVersus(GameMode.VersusMode);
        menu.nextMatchButtonClicked();
        Assert.Equal(2, PlayerPrefs.GetInt("FirstPlay"));
        Scene.Frame(0.02f);
        WarmUpPlayersMenuListener warmUp = Root("WarmUpPlayersMenu(Clone)").GetComponent<WarmUpPlayersMenuListener>();
        Assert.True(menu == null);
        Assert.NotNull(Root("Stage" + warmUp.StageNumber + "(Clone)"));
        Assert.Same(warmUp.Skyboxes[warmUp.StageNumber], RenderSettings.skybox);
        Assert.False(UFEBridgeScript.instance.HeaderMenu.activeSelf);
        Assert.Same(BackgroundMusicController.instance.CrowedSound, BackgroundMusicController.instance.GetComponent<AudioSource>().clip);
        Assert.True(warmUp.check1);
        // Warm-up timeline: by 15 s the first camera is off and player 1's name shows, by 19 s
        // player 2's name shows, and by 24 s the fight has begun. At that point player 2's
        // character is set, the ad controller is in the playing state, the camera is set for the
        // fight and the warm-up and preview fighters are gone.
        Scene.Run(15f);
        Assert.False(warmUp.Cam1.activeSelf);
        Assert.Equal("Ann", warmUp.player1Name.text);
        Assert.True(warmUp.player1Name.transform.parent.gameObject.activeSelf);
        Scene.Run(4f);
        Assert.Equal("Fighter1", warmUp.player2Name.text);
        Assert.True(warmUp.player2Name.transform.parent.gameObject.activeSelf);
        Assert.Null(GameObject.Find("Player2"));
        Scene.Run(5f);
        Assert.Contains(AdConstants.States.OnPlaying, Ads().states);
        Assert.Same(UFE.config.characters[1], UFE.config.player2Character);
        Assert.NotNull(GameObject.Find("Player2"));
        Assert.Equal(30f, Camera.main.fieldOfView);
        Assert.Equal(1f, Camera.main.nearClipPlane);
        Assert.Null(Root("WarmUpPlayersMenu(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player1"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player2"));
        NoErrors();
    }

    [Fact]
    public void WarmUpInStoryModeOpensTheStoryInstead()
    {
        // In story mode the same 24 s ends with the story opened instead of a fight.
        OpenVersus(GameMode.StoryMode).nextMatchButtonClicked();
        Scene.Run(24f);
        Assert.True(UFE.storyModeOpened);
        Assert.Null(GameObject.Find("Player2"));
    }

    /// <summary>
    /// Totalwins is set before the gameplay scene loads. At 0.15 s the on-screen controls and
    /// victory markers are hidden, and by 0.55 s enemy 6 is playing its entry animation.
    /// </summary>
    static MiniWarmUpMenuListener MiniWarmUp(int wins)
    {
        Fight(6);
        GameConstants.Totalwins = wins;
        ControllerScript.LoadGamePlayScene();
        Scene.Run(0.15f);
        MiniWarmUpMenuListener intro = Object.FindObjectOfType<MiniWarmUpMenuListener>();
        Assert.False(GameConstants.CFButtons.activeSelf);
        Assert.False(DefaultBattleGUI.Share.victories.activeSelf);
        Scene.Run(0.4f);
        Assert.Equal("Fighter6(Clone)", intro.Player.name);
        Assert.Equal("Karatte", intro.Player.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal("Entry", intro.Player.GetComponent<Animator>().playing);
        return intro;
    }

    [Fact]
    public void MiniWarmUpBringsTheEnemyInThenStartsTheFight()
    {
        MiniWarmUpMenuListener intro = MiniWarmUp(1);
        // About 4.6 s after the load the controls and victories return and the intro destroys
        // itself.
        Scene.Run(4.1f);
        Assert.True(GameConstants.CFButtons.activeSelf);
        Assert.True(DefaultBattleGUI.Share.victories.activeSelf);
        Assert.True(intro == null);
        NoErrors();
    }

    [Fact]
    public void MiniWarmUpOnTheThirdWinPausesForTheAdUntilResumed()
    {
        // With a third win the intro stops time at about 4.1 s and shows a resume button with the
        // half-summary ad state. Further simulated time does not end the intro; only ResumePlay
        // restores a time scale of 1 and finishes it.
        MiniWarmUpMenuListener intro = MiniWarmUp(3);
        Scene.Run(3.6f);
        Assert.True(intro.ResumeButton.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(AdConstants.States.OnHalfSummaryMenu, Ads().states);
        Scene.Run(5f);
        Assert.False(intro == null);
        intro.ResumePlay();
        Scene.Frame(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameConstants.CFButtons.activeSelf);
        Assert.True(intro == null);
    }
}
