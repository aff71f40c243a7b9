/*
 * Runs a persistent achievements canvas. Start loads achievement and level data, then subscribes
 * to unlock and level-up events so each shows a short notification that can open the profile
 * window. Escape closes that window only while this canvas is on top. An optional debug overlay
 * adds progress, XP and gold by hand.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using Stores;
using UnityEngine.UI;

public class AchievementsUI : MonoBehaviour
{
    public ProfileWindow profileWindowHorizontal;
    public ProfileWindow profileWindowVertical;
    private ProfileWindow profileWindow;
    public AchievementPanel notification;
    public bool debug;
    public static AchievementsUI Instance;

    private Vector2 scrollPos;

    private Canvas canvas;

    void Awake()
    {
        // A second copy, for example from reloading a scene, destroys itself, while the first
        // survives scene loads.
        if (Instance != null)
        {
            Destroy(gameObject);
        }else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        // The canvas is the key used for UIManager ordering.
        canvas = GetComponent<Canvas>();
    }

    void Start()
    {
        // The copy that destroyed itself in Awake neither loads nor subscribes.
        if (Instance != this) return;
        // Orientation is chosen once: portrait screens, taller than wide, get the vertical layout,
        // and later rotation does not switch it.
        profileWindow = Screen.height > Screen.width ? profileWindowVertical : profileWindowHorizontal;
        notification.gameObject.SetActive(false);
        // This replaces the achievement list and fills the XP table for player levels before any
        // handlers are added.
        AchievementsManager.LoadAchievements();
        AchievementsManager.OnUnlock += ShowNotify;
        AchievementsManager.OnLevelUp += ShowLevelUpNotify;
    }

    void Update()
    {
        // Limiting Escape to the top canvas keeps it from closing the profile while another window
        // sits above it.
        if(UIManager.isTopWindow(canvas))
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            CloseProfileWindow();
        }
    }

    public void ShowNotify(Achievement ach)
    {
        // ShowProfileWindow is passed as the notification's callback.
        UINotification.ShowNotification(null, XLocalization.Get("Achievement obtained") + "\n" + XLocalization.Get(ach.name), 3.0f, false, Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
    }

    public void ShowLevelUpNotify(int level)
    {
        // Levels are stored from 0, so the number shown is one higher; stored level 4 reads as 5.
        string bodyMes = XLocalization.Get("Level Up!")+ "\n" + XLocalization.Get("Your level now is") + " " + (level + 1).ToString();
        UINotification.ShowNotification(null, bodyMes, 3.0f, false, Instance.ShowProfileWindow, UINotificationParameters.TopSmall);
    }

    public void ShowProfileWindow()
    {
        profileWindow.gameObject.SetActive(true);
        profileWindow.Setup();
        // The window is brought to the front and the game is paused.
        UIManager.SetToFront(canvas);
        AppInfo.Instance.Pause = true;
    }

    public void CloseProfileWindow()
    {
        profileWindow.gameObject.SetActive(false);
        UIManager.Remove(canvas);
    }

    void OnGUI()
    {
        // Nothing is drawn unless debug is set.
        if (!debug) return;

        GUI.Label(new Rect(0, 0, 100, 50), "Achievements Debug Mode");
        if (AchievementsManager.achs.Count > 0)
        {
            // The content height is 30 pixels per achievement, matching the button rows; 5
            // achievements give 150.
            scrollPos = GUI.BeginScrollView(new Rect(0, 50, Screen.width / 5, Screen.height / 2),
                        scrollPos, new Rect(0, 0, Screen.width / 5, 30 * AchievementsManager.achs.Count), false, true);
            for (int i = 0; i < AchievementsManager.achs.Count; i++)
            {
                if (GUI.Button(new Rect(0, 30 * i, Screen.width / 5, 30), AchievementsManager.achs[i].id + " : " + AchievementsManager.achs[i].CurrentProgress + "/" + AchievementsManager.achs[i].MaxProgress))
                {
                    // Progress goes through the manager, so the unlock event and XP reward fire as
                    // they would in play.
                    AchievementsManager.AddProgress(AchievementsManager.achs[i].id, 1);
                }
            }
            GUI.EndScrollView(true);
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width / 5, 0, Screen.width / 5, 50),
            AchievementsManager.CurrentXP+"/"+AchievementsManager.XPToNextLevel+"\n Player Level: " + (AchievementsManager.CurrentLvl+1).ToString())
        )
        {
                // A large grant can cross several levels, because AddXP keeps levelling while XP
                // reaches the next threshold.
                AchievementsManager.AddXP(10000);
                Debug.Log("Added 10000 XP");
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width / 5, 50, Screen.width / 5, 50), "Gold: " + AchievementsManager.CurrentGold.ToString()))
        {
            AchievementsManager.AddGold(10000);
            Debug.Log("Added 10000 Gold");
        }
    }

    public void ShopButton_OnClick()
    {
        ShopUI.Show();

        FB.LogAppEvent("OpenShop");
    }

    public void ShareButton_OnClick()
    {
        SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty,
                    string.Format("I got {0} experience points in this game", AchievementsManager.CurrentXP.ToString()), null);
    }

    public void LeaderboardButton_OnClick()
    {
        MultiplayerPanel.ShowLeaderboard();
    }
}
