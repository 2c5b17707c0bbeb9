/*
 * Drives fights through the SceneTest helpers and checks the in-fight HUD: which combo, block and
 * fire buttons the player gauge reveals, how fast the opponent's gauge fills at each level, and
 * how the map-mode tutorial steps through its lessons. Gauge and Opponent change shared fighter
 * state and then advance the scene, so every check reads the state after at least one frame has
 * run. Tutorial sets up map mode, starts the fight and asserts the paused, player-controlled
 * opening that each tutorial test builds on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>
    /// A button counts as shown when its first child object is active, not the button object
    /// itself.
    /// </summary>
    static bool Shown(GameObject button) { return button.transform.GetChild(0).gameObject.activeSelf; }

    /// <summary>
    /// Sets the player gauge to a fraction of its maximum, so with a maximum of 100 a share of 0.3
    /// gives 30 points, then runs 0.1 s so the combo manager can react.
    /// </summary>
    static void Gauge(float share)
    {
        UFE.config.player1Character.currentGaugePoints = share * UFE.config.player1Character.maxGaugePoints;
        Scene.Run(0.1f);
    }

    [Fact]
    public void ComboManagerShowsEachButtonAsTheGaugeFills()
    {
        GameConstants.MapLevelNo = 6;
        Fight(2);
        ComboManager combo = ComboManager.Share;
        Assert.Equal("Combo Buttons", combo.CFButtons.name);
        // Right after the fight starts with an empty gauge, no combo button is active and neither
        // block nor fire is shown.
        Assert.All(combo.ComboButtons, b => Assert.False(b.activeSelf));
        Assert.False(Shown(combo.Fire));
        Assert.False(Shown(combo.Block));

        // The gauge fills at PlayerStamina points per second until it tops out: about 50 after one
        // second, and two more seconds give exactly 100, not 150.
        GameConstants.PlayerStamina = 50;
        UFE.config.player1Character.currentGaugePoints = 0;
        Scene.Run(1f);
        Assert.Equal(50f, UFE.config.player1Character.currentGaugePoints, 0);
        Scene.Run(2f);
        Assert.Equal(100f, UFE.config.player1Character.currentGaugePoints);

        // Stamina 0 stops the automatic fill, so each Gauge call leaves the gauge at exactly the
        // share set; the thresholds checked are 10% showing nothing, 30% showing block, 60%
        // showing exactly one combo button and 96% showing fire.
        GameConstants.PlayerStamina = 0;
        Gauge(0.1f);
        Assert.False(Shown(combo.Block));
        Assert.All(combo.ComboButtons, b => Assert.False(b.activeSelf));
        Gauge(0.3f);
        Assert.True(Shown(combo.Block));
        Gauge(0.6f);
        // Keeps the one combo button shown at 60% so the test can check that it is hidden again
        // once the gauge drops.
        GameObject shown = System.Array.Find(combo.ComboButtons, b => b.activeSelf);
        Assert.Single(combo.ComboButtons, b => b.activeSelf);
        Assert.False(Shown(combo.Fire));
        Gauge(0.96f);
        Assert.True(Shown(combo.Fire));
        // A partly filled slider followed by a drop from 96% to 40% checks that falling back hides
        // fire and the earlier combo button and resets the slider to 0.
        combo.ComboSlider.value = 0.7f;
        Gauge(0.4f);
        Assert.False(Shown(combo.Fire));
        Assert.False(shown.activeSelf);
        Assert.Equal(0f, combo.ComboSlider.value);
        Gauge(0.1f);
        Assert.False(Shown(combo.Block));
        NoErrors();
    }

    [Fact]
    public void EnemyGaugeRateStepsWithTheLevel()
    {
        Fight(2);
        // Each pair is a level and the stamina rate the opponent gets at it; the gain in one frame
        // is rate × frame length × level, so level 12 adds 10 × 0.1 × 12 = 12 points.
        foreach ((int level, float rate) in new[] { (5, 2f), (6, 5f), (12, 10f), (50, 45f) })
        {
            GameConstants.MapLevelNo = level;
            // A huge maximum keeps the cap from clipping the gain being measured.
            UFE.config.player2Character.maxGaugePoints = 1e6f;
            float before = UFE.config.player2Character.currentGaugePoints;
            Scene.Frame(0.1f);
            Assert.Equal(rate, GameConstants.PlayerStamina2);
            Assert.Equal(rate * 0.1f * level, UFE.config.player2Character.currentGaugePoints - before, 1);
        }
    }

    [Theory]
    [InlineData(27, false)]
    [InlineData(5, true)]
    public void TutorialLevelsHoldTheButtonsBackOnlyForTheTutorialFighter(int fighter, bool shown)
    {
        // At level 3, fighter 27 at a 60% gauge sees neither block nor any combo button, while
        // fighter 5 sees both.
        GameConstants.MapLevelNo = 3;
        PlayerPrefs.SetInt("CurrentPlayer", fighter);
        Fight(2);
        GameConstants.PlayerStamina = 0;
        Gauge(0.6f);
        Assert.Equal(shown, Shown(ComboManager.Share.Block));
        Assert.Equal(shown, System.Array.Exists(ComboManager.Share.ComboButtons, b => b.activeSelf));
        // Outside map mode no tutorial step runs, and fire stays shown from frame to frame.
        Gauge(0.96f);
        // Fire is checked before and after a 0.02 s frame, so a button that turned off on the
        // following frame would fail.
        for (int i = 0; i < 2; i++, Scene.Frame(0.02f))
            Assert.True(Shown(ComboManager.Share.Fire));
        NoErrors();
    }

    /// <summary>
    /// Starts a map-mode fight at the given level and checks the tutorial's opening: hints hidden
    /// at first, then after 0.2 s both fighters found by name, the round timer paused and player 2
    /// off CPU control. Radial progress 1 belongs to level 3 and radial progress 2 to level 2; any
    /// other level shows neither.
    /// </summary>
    static TutorialManagerNew Tutorial(int level)
    {
        GameConstants.MapLevelNo = level;
        UFE.gameMode = GameMode.MapMode;
        Fight(2);
        TutorialManagerNew tutorial = TutorialManagerNew.Share;
        Assert.All(tutorial.TutorialButtonText, t => Assert.False(t.enabled));
        Scene.Run(0.2f);
        Assert.Equal("Player2", tutorial.Opponent.name);
        Assert.Equal("Player1", tutorial.Player.name);
        Assert.True(UFE.timerPaused);
        Assert.False(UFE.GetCPU(2));
        Assert.Equal(level == 3, tutorial.RadialProgress1.activeSelf);
        Assert.Equal(level == 2, tutorial.RadialProgress2.activeSelf);
        return tutorial;
    }

    // The opponent is in the given state for one frame, as a hit lands, then rests.
    static void Opponent(TutorialManagerNew tutorial, SubStates state, float seconds)
    {
        ControlsScript controls = tutorial.Opponent.GetComponent<ControlsScript>();
        controls.currentSubState = state;
        Scene.Frame(0.05f);
        controls.currentSubState = SubStates.Resting;
        Scene.Run(seconds);
    }

    [Fact]
    public void FirstTutorialTeachesStickButtonsAndBlock()
    {
        // Level 1 shows no arrows until two seconds in, then the stick hint text 7 and the
        // joystick.
        TutorialManagerNew tutorial = Tutorial(1);
        Assert.False(tutorial.ArrowSet.activeSelf);
        Scene.Run(2f);
        Assert.True(tutorial.ArrowSet.activeSelf);
        Assert.True(tutorial.TutorialButtonText[7].enabled);
        Assert.True(Shown(tutorial.joystick));
        // Right, left and up each hide their own arrow on the next frame while the step stays on
        // the joystick; only the downward push after them moves on to Double1.
        foreach ((string axis, float value, Image arrow) in new[] { ("P1KeyboardHorizontal", 1f, tutorial.arrowRight), ("P1KeyboardHorizontal", -1f, tutorial.arrowLeft), ("P1KeyboardVertical", 1f, tutorial.arrowUp) })
        {
            ControlFreak2.CF2Input.SetAxis(axis, value);
            Scene.Frame(0.05f);
            Assert.False(arrow.enabled);
            Assert.Equal("joystick", tutorial.ButtonName);
        }
        ControlFreak2.CF2Input.SetAxis("P1KeyboardVertical", -1);
        Scene.Run(0.1f);
        Assert.Equal("Double1", tutorial.ButtonName);
        Assert.True(Shown(tutorial.BasicButtons[1]));
        Assert.True(tutorial.TutorialButtonText[0].enabled);
        Assert.False(tutorial.TutorialButtonText[7].enabled);

        // Waiting a second alone does not advance Double1; a stun on the opponent does, and the
        // next stun plus 1.1 s swaps the shown basic button from 1 to 2.
        Scene.Run(1f);
        Assert.Equal("Double1", tutorial.ButtonName);
        Opponent(tutorial, SubStates.Stunned, 0.1f);
        Assert.Equal("Button2", tutorial.ButtonName);
        Opponent(tutorial, SubStates.Stunned, 1.1f);
        Assert.True(Shown(tutorial.BasicButtons[2]));
        Assert.False(Shown(tutorial.BasicButtons[1]));
        // A stun held over the third step's second runs it on many frames; the tutorial still ends.
        tutorial.Opponent.GetComponent<ControlsScript>().currentSubState = SubStates.Stunned;
        Scene.Run(1.5f);
        // After the held stun, a resting pass lets the last step finish: buttons 3 and 4 appear,
        // player 2 returns to CPU control, and blocking becomes the next lesson with hint 4.
        Opponent(tutorial, SubStates.Resting, 1f);
        Assert.True(Shown(tutorial.BasicButtons[3]));
        Assert.True(Shown(tutorial.BasicButtons[4]));
        Assert.Equal("Finish", tutorial.ButtonName);
        Assert.True(UFE.GetCPU(2));
        Assert.True(tutorial.BlockEnable);
        Assert.True(tutorial.TutorialButtonText[4].enabled);

        // Blocking by the player clears the block hint within 0.1 s.
        tutorial.Player.GetComponent<ControlsScript>().currentSubState = SubStates.Blocking;
        Scene.Run(0.1f);
        Assert.False(tutorial.TutorialButtonText[4].enabled);
        NoErrors();
    }

    [Theory]
    [InlineData(2, 5, "ComboPress", SubStates.Blocking)]
    [InlineData(3, 6, "FirePress", SubStates.Stunned)]
    public void GaugeTutorialsTeachTheSpecialButton(int level, int hint, string step, SubStates finish)
    {
        // Level 2 teaches the combo press with hint 5 and ends when the opponent blocks; level 3
        // teaches the fire press with hint 6 and ends on a stun.
        TutorialManagerNew tutorial = Tutorial(level);
        UFE.SetCPU(2, false);
        // A full gauge of 100 raises the step's hint and keeps basic button 1 hidden while the
        // step waits.
        UFE.config.player1Character.currentGaugePoints = 100;
        Scene.Run(0.1f);
        Assert.True(tutorial.TutorialButtonText[hint].enabled);
        Assert.Equal(step, tutorial.ButtonName);
        Assert.False(Shown(tutorial.BasicButtons[1]));
        // The gauge is emptied and kept empty with stamina 0 before the finishing opponent state
        // is played; 1.1 s after the step ends, player 2 is back under CPU control.
        GameConstants.PlayerStamina = 0;
        UFE.config.player1Character.currentGaugePoints = 0;
        Scene.Run(0.1f);
        Opponent(tutorial, finish, 0.1f);
        Assert.False(tutorial.TutorialButtonText[hint].enabled);
        Assert.True(Shown(tutorial.BasicButtons[1]));
        Scene.Run(1.1f);
        Assert.True(UFE.GetCPU(2));
        NoErrors();
    }

    [Fact]
    public void OutsideTheTutorialEveryButtonShowsItsFirstChild()
    {
        // Level 4 runs no tutorial: buttons 1 to 4 show their first child, keep the second hidden,
        // and the round timer is left running.
        GameConstants.MapLevelNo = 4;
        UFE.gameMode = GameMode.MapMode;
        Fight(2);
        TutorialManagerNew tutorial = TutorialManagerNew.Share;
        for (int i = 1; i < 5; i++)
        {
            Assert.Equal("Button" + i, tutorial.BasicButtons[i].name);
            Assert.True(Shown(tutorial.BasicButtons[i]));
            Assert.False(tutorial.BasicButtons[i].transform.GetChild(1).gameObject.activeSelf);
        }
        Assert.False(UFE.timerPaused);
    }
}
