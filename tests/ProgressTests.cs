/*
 * Covers the flow between fights: the knockout dialog and its summary, saved level progress,
 * tournament opponent draws, the tournament manager's lifetime and the daily reward timer. Most
 * state lives in PlayerPrefs and static fields of GameModeManager and ControllerScript, so each
 * test writes those first and then checks what the managers read back or create. Singleton
 * managers are tested by adding a copy and loading the match scene, after which only the first
 * instance survives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : SceneTest
{
    [Theory]
    [InlineData("Bob", 2, false, true)]
    [InlineData("Ann", 2, true, false)]
    [InlineData("Ann", 4, false, true)]
    public void KnockoutDialogOffersTheNextLevelAfterAWin(string winner, int enemy, bool next, bool quit)
    {
        // Only the second case, a different winner against enemy 2, offers the next level; the
        // first winner against enemy 2 and the second winner against enemy 4 get the quit button
        // instead.
        UFEBridgeScript bridge = Boot();
        bridge.winnerName = winner;
        bridge.enemyIndex = enemy;
        bridge.knockOutMenuCalled();
        Scene.Frame(0.02f);
        KnockoutManager dialog = Root("KnockoutDialog(Clone)").GetComponent<KnockoutManager>();
        Assert.Equal(next, dialog.nextLevelBtn.activeSelf);
        Assert.Equal(quit, dialog.quitBtn.activeSelf);
    }

    [Fact]
    public void KnockoutDialogGoesOnToTheNextMatchOrQuits()
    {
        UFEBridgeScript bridge = Boot();
        KnockoutManager dialog = Open("SubMenus/KnockoutDialog").GetComponent<KnockoutManager>();
        // With knockout match 2 stored, next level sets enemy index 2 and opens the sudden-death
        // tournament menu.
        PlayerPrefs.SetInt("KnockoutMatchNumber", 2);
        dialog.playNextLevelBtnClicked();
        Assert.Equal(2, bridge.enemyIndex);
        Assert.NotNull(Root("SuddenDeathTournament(Clone)"));
        dialog.quitBtnClicked();
        Scene.Frame(0.02f);
        Assert.True(dialog == null);
        // Quitting destroys the dialog and leaves two main menu roots.
        Assert.Equal(2, Scene.Roots().FindAll(r => r.name == "MainMenu(Clone)").Count);

        // A null static description shows as an empty label; a set one is copied into the label.
        KnockoutSummaryManager.descriptionText = null;
        Assert.Equal("", Add<KnockoutSummaryManager>().descriptionLabel.text);
        KnockoutSummaryManager.descriptionText = "You won";
        KnockoutSummaryManager summary = Add<KnockoutSummaryManager>();
        Assert.Equal("You won", summary.descriptionLabel.text);
        summary.okButtonClicked();
        Scene.Frame(0.02f);
        Assert.True(summary == null);
        NoErrors();
    }

    [Fact]
    public void LevelProgressIsSavedAndStarsOnlyRise()
    {
        // Of two managers added before a scene load, the first survives the load and becomes the
        // instance, and the second is destroyed.
        LevelSelectionManager levels = Add<LevelSelectionManager>();
        LevelSelectionManager copy = Add<LevelSelectionManager>();
        Application.LoadLevel("Football_Match");
        Scene.Frame(0.02f);
        Assert.True(copy == null);
        Assert.False(levels == null);
        Assert.Same(levels, LevelSelectionManager.instance);

        levels.setSelectedOwnTeam("BRA");
        levels.setHighestUnlockedMap(2);
        levels.setHighestUnlockedCountryForMap(2, 4);
        // Stars for a country only rise: storing 2 and then 1 leaves 2.
        levels.setStarsForCountry("GER", 2);
        levels.setStarsForCountry("GER", 1);
        Assert.Equal("BRA", levels.selectedOwnTeam());
        Assert.Equal(2, levels.highestUnlockedMap());
        Assert.Equal(4, levels.highestUnlockedCountryForMap(2));
        Assert.Equal(2, levels.getStarsForCountry("GER"));

        // Unlocking everything opens map 5 with 12 countries, leaves map 3 at 0 and gives AUS 3
        // stars; reset brings team, map, countries and stars back to empty or 0.
        levels.unlockAllItems();
        Assert.Equal(5, levels.highestUnlockedMap());
        Assert.Equal(12, levels.highestUnlockedCountryForMap(5));
        Assert.Equal(0, levels.highestUnlockedCountryForMap(3));
        Assert.Equal(3, levels.getStarsForCountry("AUS"));
        levels.resetLevelData();
        Assert.Equal("", levels.selectedOwnTeam());
        Assert.Equal(0, levels.highestUnlockedMap());
        Assert.Equal(0, levels.highestUnlockedCountryForMap(5));
        Assert.Equal(0, levels.getStarsForCountry("GER"));
        // After reset the continent's team slots are two empty strings.
        Assert.Equal(new[] { "", "" }, levels.teamsForContinent(6));
    }

    [Fact]
    public void TournamentDrawsDistinctOpponentsOtherThanOwnTeam()
    {
        Add<LevelSelectionManager>();
        Assert.Equal("Semi Final", GameModeManager.tournamentMatchTitle(2));
        for (int match = 0; match < 4; match++)
        {
            // The skill text ends in a percent sign; match m must fall between 60 + 10m and 68 +
            // 10m, so match 3 lies in 90 to 98.
            int skill = int.Parse(GameModeManager.tournamentTeamsSkillLevelPercentage(match).TrimEnd('%'));
            Assert.InRange(skill, 60 + 10 * match, 68 + 10 * match);
        }
        ControllerScript.team1 = "BRA";
        GameModeManager.tournamentMatchNumber = 2;
        // The draw for own team BRA must give one team per tournament match, four distinct ones,
        // all from the first nine teams and none of them BRA.
        GameModeManager.tournamentRandomTeamSelection();
        List<string> firstNine = new List<string>(ControllerScript.getArrayOfTeams()).GetRange(0, 9);
        Assert.Equal(GameModeManager.tournamentTotalMatches, GameModeManager.tornamentPlayingTeams.Count);
        Assert.Equal(4, new HashSet<object>(GameModeManager.tornamentPlayingTeams.ToArray()).Count);
        Assert.All(GameModeManager.tornamentPlayingTeams.ToArray(), t => Assert.Contains((string)t, firstNine));
        Assert.DoesNotContain("BRA", GameModeManager.tornamentPlayingTeams.ToArray());
        // Quitting empties the drawn list and sets the match number back to 0.
        GameModeManager.tournamentQuitAndResetStaticVariables();
        Assert.Empty(GameModeManager.tornamentPlayingTeams);
        Assert.Equal(0, GameModeManager.tournamentMatchNumber);
    }

    [Fact]
    public void TournamentManagerLivesOnlyInATournament()
    {
        Add<LevelSelectionManager>();
        ControllerScript.isTorunament = false;
        // Outside a tournament the manager destroys itself on its first frame.
        TorunametManagerScript outside = Add<TorunametManagerScript>();
        Scene.Frame(0.02f);
        Assert.True(outside == null);

        ControllerScript.isTorunament = true;
        ControllerScript.team1 = "USA";
        TorunametManagerScript manager = Add<TorunametManagerScript>();
        TorunametManagerScript copy = Add<TorunametManagerScript>();
        Application.LoadLevel("Football_Match");
        Scene.Frame(0.02f);
        Assert.True(copy == null);
        Assert.Same(manager, TorunametManagerScript.instance);
        string[] teams = ControllerScript.getArrayOfTeams();
        // The starting opponent and seven redraws must all differ, giving eight distinct teams,
        // and the own team USA never appears.
        HashSet<string> picked = new HashSet<string> { teams[ControllerScript.team2] };
        for (int i = 0; i < 7; i++)
        {
            manager.selectRandomTeamsForTournament();
            Assert.True(picked.Add(teams[ControllerScript.team2]));
        }
        Assert.DoesNotContain("USA", picked);
    }

    [Fact]
    public void DailyRewardUnlocksADayAfterItWasTaken()
    {
        DailyRewardsScript daily = Add<DailyRewardsScript>();
        Scene.Frame(0.02f);
        // The first add leaves the button disabled and grey, with a countdown just under 24 hours.
        GameObject button = daily.dailyChallengeButton;
        Assert.False(button.GetComponent<Button>().enabled);
        Assert.Equal(Color.grey, button.GetComponent<Image>().color);
        Assert.Matches(@"^Time : 23 : 59 : \d+$", daily.remainingTime.text);

        Scene.Reset();
        // A play date one day and one minute old makes the reward available and the button
        // enabled.
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString());
        daily = Add<DailyRewardsScript>();
        Scene.Frame(0.02f);
        Assert.Equal("Reward Available", daily.remainingTime.text);
        Assert.True(daily.dailyChallengeButton.GetComponent<Button>().enabled);
        // Taking the reward logs a DailyBonus event, stores the current time as the new play date
        // and disables the button again.
        daily.playDailyChallengeButton();
        Scene.Frame(0.02f);
        Assert.Contains(UnityEngine.Analytics.Analytics.events, e => e.name == "DailyBonus");
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate")) < TimeSpan.FromMinutes(1));
        Assert.False(daily.dailyChallengeButton.GetComponent<Button>().enabled);

        // Clearing reward data deletes the play date key.
        daily.clearAllRewardsData();
        Assert.False(PlayerPrefs.HasKey("PlayDate"));
    }
}
