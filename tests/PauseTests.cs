/*
 * Exercises the in-match dialogs that stop play: the pause menu, the end-match confirmation, the
 * pin-up meter and the sound manager's on/off rules. Each test starts a fight, adds the listener
 * under test, then advances frames and checks time scale, audio sources, ad states and which scene
 * roots exist. A destroyed Unity object compares equal to null, which is how the tests confirm
 * that a dialog closed itself.
 */
using UnityEngine;
using Xunit;

public class PauseTests : SceneTest
{
    static AudioSource Music() { return BackgroundMusicController.instance.GetComponent<AudioSource>(); }

    [Fact]
    public void PauseMenuFreezesTheFightUntilResumed()
    {
        Fight(2);
        Assert.True(SoundEffectManager.instance.crowdSoundBG.isPlaying);
        Assert.False(Music().isPlaying);
        // Opening the pause menu swaps the crowd sound for the background music at once, and time
        // stops on the next frame.
        PauseMenuListener pause = Add<PauseMenuListener>();
        Assert.False(SoundEffectManager.instance.crowdSoundBG.isPlaying);
        Assert.True(Music().isPlaying);
        Scene.Frame(0.02f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(AdConstants.States.OnPause, Ads().states);
        pause.MoreGamesButtonClicked();
        Assert.Equal(AdConstants.States.OnMoreGames, AdConstants.currentState);
        // Resuming reverses the sound swap, restores time scale 1 and destroys the menu.
        pause.ResumeButtonClicked();
        Scene.Frame(0.02f);
        Assert.True(SoundEffectManager.instance.crowdSoundBG.isPlaying);
        Assert.False(Music().isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(pause == null);

        pause = Add<PauseMenuListener>();
        Scene.Frame(0.02f);
        GameObject player = GameObject.Find("Player1");
        // Restart resets time before reloading the match scene; the fight log line then appears
        // twice, once for the first fight and once for the restarted one, and the old Player1
        // object is replaced.
        pause.RestartButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Football_Match", Application.loadedLevelName);
        Scene.Run(0.15f);
        Assert.True(player == null);
        Assert.Equal(2, Debug.lines.FindAll(l => l == "UFE: fight Fighter27 versus Fighter2").Count);
        Assert.NotNull(GameObject.Find("Player1"));
        Assert.NotNull(Object.FindObjectOfType<MiniWarmUpMenuListener>());
        NoErrors();
    }

    [Theory]
    [InlineData(GameModeManager.GameMode.QUICK_MATCH, "QuickMatchEndMenuManager")]
    [InlineData(GameModeManager.GameMode.TOURNAMENT, "KOMatchEndMenuManager")]
    [InlineData(GameModeManager.GameMode.SUDDEN_DEATH, "KOMatchEndMenuManager")]
    [InlineData(GameModeManager.GameMode.WORLDCUP, "WCMatchEndMenuManager")]
    public void EndingTheMatchAsksThenOpensTheEndMenuOfTheMode(GameModeManager.GameMode mode, string endMenu)
    {
        Fight(2);
        GameModeManager.mode = mode;
        PauseMenuListener pause = Add<PauseMenuListener>();
        // The first end-match request is cancelled with close; only the confirmed second one ends
        // the match, with the AI as winner and the end menu chosen by the game mode.
        pause.EndMatchButtonClicked();
        Scene.Frame(0.02f);
        Root("AlertDialog(Clone)").GetComponent<AlertDialogManager>().closeButtonClicked();
        pause.EndMatchButtonClicked();
        Scene.Frame(0.02f);
        AlertDialogManager dialog = Root("AlertDialog(Clone)").GetComponent<AlertDialogManager>();
        Assert.Equal("quitting match will result in loss of match?", dialog.description.text);
        Assert.True(dialog.closeButton.activeSelf);
        Assert.False(dialog.coinWidget.activeSelf);
        dialog.confirmButtonClicked();
        Scene.Frame(0.02f);
        Assert.Equal(GameConstants.Winner.AI, GameConstants.winner);
        Assert.NotNull(Root(endMenu + "(Clone)"));
        Assert.True(pause == null);
        Assert.True(dialog == null);

        // Confirming another alert dialog after that still leaves a single end menu.
        Open("SubMenus/AlertDialog").GetComponent<AlertDialogManager>().confirmButtonClicked();
        Scene.Frame(0.02f);
        Assert.Single(Scene.Roots(), r => r.name == endMenu + "(Clone)");
        NoErrors();
    }

    [Fact]
    public void PinUpMeterDrainsThenTheFighterStaysDown()
    {
        Fight(2);
        PinUpDialogListener pinUp = Add<PinUpDialogListener>();
        Scene.Frame(0.02f);
        Assert.Equal(0f, Time.timeScale);
        // Each 0.02 s frame drains 0.0035 of the fill while time is stopped, so 290 frames remove
        // about 1.015, more than a full meter, after which the dialog has destroyed itself and
        // marked the pin-up as declined.
        float fill = pinUp.meter.fillAmount;
        Scene.Frame(0.02f);
        Assert.Equal(fill - 0.0035f, pinUp.meter.fillAmount, 4);
        for (int i = 0; i < 290; i++) Scene.Frame(0.02f);
        Assert.True(pinUp == null);
        Assert.True(ControlsScript.Share1.pinUpDeclined);
        NoErrors();
    }

    [Fact]
    public void StandingUpStopsTheMeterForTheRewardedAd()
    {
        Fight(2);
        PinUpDialogListener pinUp = Add<PinUpDialogListener>();
        Scene.Run(0.5f);
        // Standing up logs a rewarded event for an extra life, enters the rewarded ad state and
        // sets the click and check flags while clearing the one-time flag.
        pinUp.StandUp();
        Assert.Contains(UnityEngine.Analytics.Analytics.events, e => e.name == "Rewarded" && e.data["Rewarded_"].Equals("EXTRA_LIFE"));
        Assert.Contains(AdConstants.States.OnRewarded, Ads().states);
        Assert.True(GameConstants.PinUpButtonClick && GameConstants.PinUpCheck);
        Assert.False(GameConstants.PinUpCheckOneTime);
        // From then on the meter neither drains nor stays enabled; closing clears both flags and
        // destroys the dialog without declining.
        float fill = pinUp.meter.fillAmount;
        Scene.Run(1f);
        Assert.Equal(fill, pinUp.meter.fillAmount);
        Assert.False(pinUp.meter.enabled);
        pinUp.GlobalClose();
        Scene.Frame(0.02f);
        Assert.False(GameConstants.PinUpButtonClick || GameConstants.PinUpCheck);
        Assert.True(pinUp == null);
        Assert.False(ControlsScript.Share1.pinUpDeclined);
    }

    [Fact]
    public void SoundsPlayOnlyWithSoundOn()
    {
        Fight(2);
        SoundEffectManager sounds = SoundEffectManager.instance;
        // A second manager added while one exists is destroyed on its first frame, and the
        // instance stays the first.
        SoundEffectManager copy = Add<SoundEffectManager>();
        Scene.Frame(0.02f);
        Assert.True(copy == null);
        Assert.Same(sounds, SoundEffectManager.instance);

        sounds.playPlayerDeathSound();
        Assert.True(sounds.crowdCheeringVictory.isPlaying);
        Assert.Contains(sounds.GetComponent<AudioSource>().lastOneShot, sounds.deathSoundClip);
        sounds.playHeartBeatSound();
        sounds.stopHeartBeatSound();
        Assert.False(sounds.heartBeatSound.isPlaying);

        // The crowd sources are stopped first so any playing afterwards would come from the play
        // calls; with the Sound preference at 0, stopping still silences the heartbeat, but no
        // loop starts and the bell is not played as a one-shot.
        sounds.playHeartBeatSound();
        sounds.crowdCheeringVictory.Stop();
        sounds.crowdSoundBG.Stop();
        PlayerPrefs.SetInt("Sound", 0);
        sounds.stopHeartBeatSound();
        Assert.False(sounds.heartBeatSound.isPlaying);
        sounds.playCrowdSoundBG();
        sounds.playCrowdCheeringVictory();
        sounds.playBellSoundClip();
        BackgroundMusicController.instance.play();
        Assert.False(sounds.crowdSoundBG.isPlaying || sounds.crowdCheeringVictory.isPlaying || Music().isPlaying);
        Assert.NotSame(sounds.bellSoundClip, sounds.GetComponent<AudioSource>().lastOneShot);
    }
}
