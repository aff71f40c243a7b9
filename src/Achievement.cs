using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

[Serializable]
public class Achievement
{
    /// <summary>
    /// Progress, level and reward flags are stored in PlayerPrefs under keys built from this id, so
    /// renaming it loses saved state and duplicate ids share it.
    /// </summary>
    public string id = "id";
    public string name = "name";
    public string description = "description";
    /// <summary>
    /// Used only when repeated is false; repeated achievements take their target from the current
    /// level.
    /// </summary>
    public int maxProgress = 1;
    public int rewardedXP = 0;
    public int rewardedGold = 0;

    public bool repeated = false;

    public List<AchievementLevel> achLevels = new List<AchievementLevel>(1);
    public enum CalculatingMethod { [XmlEnum("MANUAL")]MANUAL, [XmlEnum("FUNCTION")]FUNCTION }
    public CalculatingMethod calculatingMethod = CalculatingMethod.MANUAL;
    public int progressAMod = 1;
    public int progressBMod = 0;
    public int progressCMod = 0;
    public int progressPow = 2;
    public int progressZMod = 0;
    public int goldAMod = 1;
    public int goldBMod = 0;
    public int goldCMod = 0;
    public int goldPow = 2;
    public int goldZMod = 0;
    public int xpAMod = 1;
    public int xpBMod = 0;
    public int xpCMod = 0;
    public int xpPow = 2;
    public int xpZMod = 0;

    /// <summary>
    /// Returns formatted description (for translation)
    /// </summary>
    public string Description
    {
        get { return FormattedDescription(description); }
    }
    /// <summary>
    /// Gets current achievement progress (from PlayerPrefs)
    /// </summary>
    [XmlIgnore]
    public int CurrentProgress
    {
        // Never capped, so progress can go past MaxProgress.
        get { return PlayerPrefs.GetInt("AchProgress_" + id, 0); }
        private set { PlayerPrefs.SetInt("AchProgress_" + id, value); }
    }
    /// <summary>
    /// Get is reward received  (from PlayerPrefs)
    /// </summary>
    [XmlIgnore]
    public bool rewardReceived
    {
        get { return PlayerPrefs.GetInt("AchReward_" + id, 0) == 0 ? false : true; }
        set { PlayerPrefs.SetInt("AchReward_" + id, value ? 1 : 0); }
    }
    /// <summary>
    /// Returns maximum progress(next for repeated) achievement needs to be unlocked
    /// </summary>
    [XmlIgnore]
    public int MaxProgress
    {
        // For repeated achievements this changes with currentLevel, so Unlocked can flip back to
        // false after NextLevel.
        get { return repeated ? nextProgress : maxProgress; }
    }
    /// <summary>
    /// Returns amount of XP(next for repeated) it must give when unlocked(but not when received)
    /// </summary>
    public int RewardedXP
    {
        get { return repeated ? nextXP : rewardedXP; }
    }
    /// <summary>
    /// Returns amount of Gold(next for repeated) it must give when unlocked(but not when received)
    /// </summary>
    public int RewardedGold
    {
        get { return repeated ? nextGold : rewardedGold; }
    }
    /// <summary>
    /// Returns (Current progress bigger or equal maximum progress)-state of achievement
    /// </summary>
    public bool Unlocked
    {
        // If the target is 0 this is true from the start.
        get { return CurrentProgress >= MaxProgress; }
    }
    /// <summary>
    /// Adds progress amount to achievement
    /// </summary>
    /// <param name="count"></param>
    public void AddProgress(int count)
    {
        CurrentProgress += count;
    }
    /// <summary>
    /// Sends achievement to next level.
    /// </summary>
    public void NextLevel()
    {
        currentLevel++;
    }
    /// <summary>
    /// Get is current Level (PlayerPrefs)
    /// </summary>
    [XmlIgnore]
    public int currentLevel
    {
        get { return PlayerPrefs.GetInt("AchLevel_" + id, 0); }
        private set { PlayerPrefs.SetInt("AchLevel_" + id, value); }
    }
    /// <summary>
    /// Gets next progress for repeated achievement
    /// </summary>
    [XmlIgnore]
    public int nextProgress
    {
        get
        {
            // MANUAL returns 0 once currentLevel runs past achLevels, which makes Unlocked true.
            // FUNCTION passes currentLevel + 1, so level 0 is evaluated at 1.
            return calculatingMethod == CalculatingMethod.MANUAL ? 
                (currentLevel < achLevels.Count ? achLevels[currentLevel].progress : 0) :
                (MathUtils.QuadFunc(progressAMod, progressBMod, progressCMod, currentLevel + 1, progressZMod, progressPow));
        }
    }
    /// <summary>
    /// Gets next gold for repeated achievement
    /// </summary>
    [XmlIgnore]
    public int nextGold
    {
        get
        {
            // Same level indexing as nextProgress; past the end of achLevels the gold is 0.
            return calculatingMethod == CalculatingMethod.MANUAL ?
            (currentLevel < achLevels.Count ? achLevels[currentLevel].gold : 0) :
            (MathUtils.QuadFunc(goldAMod, goldBMod, goldCMod, currentLevel + 1, goldZMod, goldPow));
        }
    }
    /// <summary>
    /// Gets next XP for repeated achievement
    /// </summary>
    [XmlIgnore]
    public int nextXP
    {
        get
        {
            return calculatingMethod == CalculatingMethod.MANUAL ? 
            (currentLevel < achLevels.Count ? achLevels[currentLevel].xp : 0) :
            (MathUtils.QuadFunc(xpAMod, xpBMod, xpCMod, currentLevel + 1, xpZMod, xpPow));
        }
    }
    /// <summary>
    /// Formats description with given parameters
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    string FormattedDescription(string text)
    {
        string newText = XLocalization.Get(text);
        // "*progress" in the localized text becomes the current target, e.g. "Kill *progress
        // enemies" with a target of 50 reads "Kill 50 enemies".
        if (newText.Contains("*progress"))
        {
            newText = newText.Replace("*progress", MaxProgress.ToString());
        }
        return newText;
    }
}
public class AchievementLevel
{
    public int progress;
    public int gold;
    public int xp;
}
