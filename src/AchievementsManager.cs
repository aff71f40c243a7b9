using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using System.Xml.Serialization;

public class AchievementsManager
{
    [XmlElement("Achievements")]
    public static List<Achievement> achs = new List<Achievement>();
    public static PlayerLevelsInfo levelsInfo;


    /// <summary>
    /// Occurs when achievement unlocked.
    /// </summary>
    public static event UnlockHandler OnUnlock;
    public static event LevelUpHandler OnLevelUp;

    static string achXmlPath = "xml/ach";
    static string levelsXmlPath = "xml/levels";

    /// <summary>
    /// Index is the zero-based player level and each entry is the total XP needed to reach it; the
    /// UI shows index + 1.
    /// </summary>
    public static int[] PlayerLevels = new int[99];
    /// <summary>
    /// Returns achievement by id
    /// </summary>
    /// <param name="id">id of achievement</param>
    public static Achievement GetAchievementByID(string id)
    {
        return achs.Find(x => x.id == id);
    }

    /// <summary>
    /// Gets current XP value.
    /// </summary>
    public static int CurrentXP
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerXP", 0);
        }
        private set { PlayerPrefs.SetInt("PlayerXP", value); }
    }
    /// <summary>
    /// Gets current Gold value.
    /// </summary>
    public static int CurrentGold
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerGold", 0);
        }
        private set { PlayerPrefs.SetInt("PlayerGold", value); }
    }
    /// <summary>
    /// Gets current player level.
    /// </summary>
    public static int CurrentLvl
    {
        get { return PlayerPrefs.GetInt("PlayerLevel", 0); }
        private set { PlayerPrefs.SetInt("PlayerLevel", value); }
    }
    /// <summary>
    /// Returns amount of XP that player needs to have to get new level
    /// </summary>
    public static int XPToNextLevel
    {
        get
        {
            // At the last level this returns that level's own threshold, so the bar stays full.
            return CurrentLvl < PlayerLevels.Length - 1 ? PlayerLevels[CurrentLvl + 1] : PlayerLevels[CurrentLvl];
        }
    }

    /// <summary>
    /// Returns current minimum amount of XP to get this level
    /// </summary>
    public static int CurrentXPFloor
    {
        get
        {
            // Level 0 always starts from 0 XP whatever PlayerLevels[0] holds.
            return CurrentLvl > 0 ? PlayerLevels[CurrentLvl] : 0;
        }
    }
    /// <summary>
    /// Adds experience points to total count.(Level up)
    /// </summary>
    /// <param name="count">Amount of XP added</param>
    public static void AddXP(int count)
    {
        if(CurrentLvl < PlayerLevels.Length)
        {
            CurrentXP += count;
            if(CurrentXP >= XPToNextLevel)
            {
                // Runs once, but the i-- below repeats it while XP still covers the next
                // threshold, so one large gain can raise several levels in a single call.
                for(int i = 0; i < 1; i++)
                {

                    if(CurrentLvl < PlayerLevels.Length-1)
                    {
                        CurrentLvl++;
                        if(OnLevelUp != null)
                        {
                            OnLevelUp(CurrentLvl);
                        }

                        if (FB.IsInitialized)
                        {
                            // Reports the displayed level, which is CurrentLvl + 1.
                            FB.LogAppEvent (
                                "fb_mobile_level_achieved: "+ (CurrentLvl+1).ToString()+ " lvl."
                            );
                        }

                        if (CurrentLvl < PlayerLevels.Length)
                        {
                            if (CurrentXP >= XPToNextLevel)
                            {
                                i--;
                            }
                        }
                    }
                    else
                    {
                        // At the top level, XP is clamped to the last threshold instead of
                        // growing.
                        CurrentXP = XPToNextLevel;
                    }
                }
            }
        }
    }
    /// <summary>
    ///  Adds Progress to achievement
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public static void AddProgress(string id, int count)
    {
        Achievement ach = GetAchievementByID(id);
        if (ach != null)
        {
            // Progress is ignored while the achievement stays unlocked, so the unlock events fire
            // once per level.
            if (!ach.Unlocked)
            {
                ach.AddProgress(count);
                if (ach.Unlocked)
                {
                    if (OnUnlock != null)
                    {
                        OnUnlock(ach);
                    }
                    // Uses RewardedXP for the level just reached, before any NextLevel call
                    // changes it.
                    AddXP(ach.RewardedXP);
    
                    if (FB.IsInitialized)
                    {
                        FB.LogAppEvent(
                            "AchievementObtained: " + ach.name + "[" + ach.id + "]"
                        );
                    }
                }
            }
        }
        else
        {
            Debug.Log("Achievement with given id not found.");
        }
    }
    /// <summary>
    /// Removes gold points from total count (Shop)
    /// </summary>
    /// <param name="count">Amount of Gold removed</param>
    public static void RemoveGold(int count)
    {
        // Does nothing when gold is short; callers get no result and must check CurrentGold
        // themselves.
        if(CurrentGold >= count)
        {
            CurrentGold -= count;
            
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(
                    "fb_mobile_spent_credits" + count.ToString() + " gold."
                );
            }
        }
    }
    /// <summary>
    /// Adds gold points to total count (Shop)
    /// </summary>
    /// <param name="count">Amount of Gold adding</param>
    public static void AddGold(int count)
    {
        CurrentGold += count;
    }
    /// <summary>
    /// Adds new achievement to list (XML editing)
    /// </summary>
    public static void AddAchievement()
    {
        achs.Add(new Achievement());
    }
    /// <summary>
    /// Removes achievement from list (XML editing)
    /// </summary>
    /// <param name="ach"></param>
    public static void DeleteAchievement(Achievement ach)
    {
        achs.Remove(ach);
    }
    /// <summary>
    /// Loads achievements list from xml file.
    /// </summary>
    public static void LoadAchievements()
    {
        XmlParse achParse = new XmlParse(achXmlPath);
        achs = achParse.Load<List<Achievement>>();
        XmlParse lvlParse = new XmlParse(levelsXmlPath);

        levelsInfo = lvlParse.Load<PlayerLevelsInfo>();

        for(int i = 0; i < PlayerLevels.Length; i++)
        {
            // Threshold = A * (i + Z)^Pow + B * i + C, truncated to int. With A=100, Z=0, Pow=2,
            // B=50, C=0, index 3 needs 900 + 150 = 1050 XP.
            PlayerLevels[i] = (int)(levelsInfo.levelAMod * Mathf.Pow((i + levelsInfo.levelZMod), levelsInfo.levelPow) + levelsInfo.levelBMod * i + levelsInfo.levelCMod);
        }
    }
    /// <summary>
    /// Save achievements to path in xml file.(XML editing);
    /// </summary>
    public static void Save()
    {
        // Overwrites both XML files with the in-memory lists used for editing.
        XmlParse achParse = new XmlParse(achXmlPath);
        achParse.Save<List<Achievement>>(achs);
        XmlParse lvlParse = new XmlParse(levelsXmlPath);
        lvlParse.Save<PlayerLevelsInfo>(levelsInfo);
    }
   
    public delegate void UnlockHandler(Achievement ach);
    public delegate void LevelUpHandler(int level);

}
