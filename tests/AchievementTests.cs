/*
 * Tests the achievement system end to end: progress and achievement levels, player XP and levels,
 * gold, the profile window, the debug panel, the share, shop and leaderboard buttons, and saving
 * achievements. Each test builds the scene with New, drives it through text commands given to Run,
 * and checks either the "Name: value" lines Run returns or AchievementsManager's static members
 * directly. Started lets 0.1 seconds of game time pass, so the scene's scripts have run before a
 * test acts on them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class AchievementTests
{
    /// <summary>
    /// This is a property, so each use looks Killer up again and picks up whichever list was loaded
    /// last, as the reload test below needs.
    /// </summary>
    static Achievement Killer => AchievementsManager.GetAchievementByID("Killer");

    static ExampleGame Started(bool debug = false)
    {
        var game = New(debug);
        game.Run("wait 0.1");
        return game;
    }

    [Fact]
    public void UnlockAndLevelUpEachShowTheirNoticeInTurn()
    {
        New();
        AchievementsManager.LoadAchievements();
        AchievementsManager.AddProgress("Killer", 1);
        Assert.Equal(150, AchievementsManager.CurrentXP);
        var game = Started();
        // Copies AchievementsCanvas, so the notices below are checked with two such canvases in
        // the scene.
        Object.Instantiate(GameObject.Find("AchievementsCanvas"), Vector3.zero, Quaternion.identity);
        game.Run("wait 0.1");
        Assert.Equal("Kill 1 enemies", Killer.Description);
        AchievementsManager.AddProgress("Killer", 1);
        AchievementsManager.AddProgress("Killer", 1);
        // The second call does not count: progress stays at the maximum of 1 that "Kill 1 enemies"
        // sets.
        Assert.Equal(1, Killer.CurrentProgress);
        // The unlock notice shows within 0.1 seconds, but the level-up notice only appears after 3
        // more seconds, so the two are shown one after the other.
        Assert.Contains("NotificationText: Achievement obtained / Killer", game.Run("wait 0.1"));
        Assert.Equal(150, AchievementsManager.CurrentXP);
        // A CurrentLvl of 1 is announced below as level 2.
        Assert.Equal(1, AchievementsManager.CurrentLvl);
        Assert.Contains("NotificationText: Level Up! / Your level now is 2", game.Run("wait 3"));
        // Passes only if an unknown id is accepted without an exception.
        AchievementsManager.AddProgress("none", 1);
    }

    [Fact]
    public void OneGainCanRaiseSeveralLevelsUpToTheTop()
    {
        Started();
        // 10000 XP passes several thresholds in one call, which leaves the player at level 9 with
        // 10500 as the next threshold.
        AchievementsManager.AddXP(10000);
        Assert.Equal(9, AchievementsManager.CurrentLvl);
        Assert.Equal(10500, AchievementsManager.XPToNextLevel);
        // A gain far past the last threshold stops at level 98, with XP equal to that level's
        // entry in PlayerLevels.
        AchievementsManager.AddXP(1000000);
        Assert.Equal(98, AchievementsManager.CurrentLvl);
        Assert.Equal(AchievementsManager.PlayerLevels[98], AchievementsManager.CurrentXP);
    }

    [Fact]
    public void RepeatedLevelsComeFromTheListOrTheFunction()
    {
        Started();
        // Killer's second level comes from its list of levels: "Kill 3 enemies", 100 gold and 350
        // XP.
        Killer.NextLevel();
        Assert.Equal("Kill 3 enemies", Killer.Description);
        Assert.Equal(100, Killer.RewardedGold);
        Assert.Equal(350, Killer.RewardedXP);
        var function = new Achievement { id = "Function", repeated = true, calculatingMethod = Achievement.CalculatingMethod.FUNCTION, progressAMod = 2, progressBMod = 3, progressCMod = 1, progressZMod = 1 };
        // The expected sums show the growth: the progressAMod term goes from 2*4 to 2*9 and the
        // progressBMod term from 3 to 6, while 1 stays, giving 12 and then 25.
        Assert.Equal(2 * 4 + 3 + 1, function.MaxProgress);
        function.NextLevel();
        Assert.Equal(2 * 9 + 6 + 1, function.MaxProgress);
    }

    [Fact]
    public void ProfileListsAchievementsAndClaimingMovesKillerOn()
    {
        var game = Started();
        AchievementsManager.AddProgress("Killer", 1);
        string shown = game.Run("click ProfileButton");
        foreach (string line in new[] { "Name: Killer", "Description: Kill 1 enemies", "RewardText: +50", "LevelText: Level 2", "XPText: 150/500", "GoldText: Gold: 0" })
            Assert.Contains(line, shown);
        // A fill of 1 means the one required kill is complete.
        Assert.Equal(1, Get<UnityEngine.UI.Image>("Progress").fillAmount);
        // Claiming pays the +50 shown in RewardText, so gold goes from 0 to 50, and Killer moves
        // on to its next level.
        shown = game.Run("click RewardButton");
        Assert.Contains("GoldText: Gold: 50", shown);
        Assert.Contains("Description: Kill 3 enemies", shown);
        Assert.Null(GameObject.Find("RewardButton"));
        // Refreshing the profile after the claim still leaves a single panel for the single
        // achievement.
        Assert.Single(Object.FindObjectsOfType<AchievementPanel>());

        // Escape leaves the profile window open while another canvas has been put in front, and
        // closes it once that canvas is removed.
        var other = new GameObject("Other").AddComponent<Canvas>();
        UIManager.SetToFront(other);
        game.Run("press Escape");
        Assert.NotNull(GameObject.Find("ProfileWindow"));
        UIManager.Remove(other);
        game.Run("press Escape");
        Assert.Null(GameObject.Find("ProfileWindow"));
    }

    [Fact]
    public void GoldIsRemovedOnlyWhenThereIsEnough()
    {
        Started();
        // Removing 150 from 100 is refused and leaves 100; removing 60 succeeds and leaves 40.
        AchievementsManager.AddGold(100);
        AchievementsManager.RemoveGold(150);
        Assert.Equal(100, AchievementsManager.CurrentGold);
        AchievementsManager.RemoveGold(60);
        Assert.Equal(40, AchievementsManager.CurrentGold);
    }

    [Fact]
    public void DebugPanelAddsProgressXPAndGold()
    {
        var game = Started(debug: true);
        // Each gui argument is the start of a debug button's label: Killer's row shows 0/1, the XP
        // button 150/500 after that unlock, and the gold button Gold: 0.
        game.Run("gui Killer : 0/1");
        Assert.Equal(1, Killer.CurrentProgress);
        Assert.Contains("Added 10000 XP", game.Run("gui 150/500"));
        // 150 from the Killer unlock plus the 10000 the button adds.
        Assert.Equal(10150, AchievementsManager.CurrentXP);
        Assert.Contains("Added 10000 Gold", game.Run("gui Gold: 0"));
        Assert.Equal(10000, AchievementsManager.CurrentGold);
        // A game started without debug shows no debug panel, so this click yields no text.
        Assert.Equal("", Started().Run("gui Gold"));
    }

    [Fact]
    public void ShareShopAndLeaderboardReachTheirServices()
    {
        var game = Started();
        // The share text carries the current XP, which is 0 here.
        Assert.Contains("Share with friends: I got 0 experience points in this game", game.Run("click ShareButton"));
        Assert.Contains("Shop opened", game.Run("click ShopButton"));
        Assert.Contains("Leaderboard opened", game.Run("click LeaderboardButton"));
        game.Run("click ProfileButton");
        // Clicking a panel in the profile shares that achievement's name.
        Assert.Contains("Share with friends: I got the achievement: Killer", game.Run("click AchievementPanel(Clone)"));
    }

    [Fact]
    public void EditedAchievementsAreSavedAndLoadedBack()
    {
        Started();
        // AddAchievement appends an achievement whose id is "id"; after saving and loading, Killer
        // still has its 3 levels.
        AchievementsManager.AddAchievement();
        AchievementsManager.Save();
        AchievementsManager.LoadAchievements();
        Assert.Equal(new[] { "Killer", "id" }, AchievementsManager.achs.Select(a => a.id));
        Assert.Equal(3, Killer.achLevels.Count);
        // Deleting the second entry and saving again brings the list back to Killer alone, and the
        // level thresholds are unchanged.
        AchievementsManager.DeleteAchievement(AchievementsManager.achs[1]);
        AchievementsManager.Save();
        AchievementsManager.LoadAchievements();
        Assert.Equal(new[] { "Killer" }, AchievementsManager.achs.Select(a => a.id));
        Assert.Equal(150, AchievementsManager.PlayerLevels[1]);
    }
}
