using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists every achievement and shows the player's level, XP and gold.
/// </summary>
public class ProfileWindow : MonoBehaviour
{
    public AchievementPanel panelPrefab;
    public Transform content;
    public Text levelText;
    public Text xpText;
    public Image xpBar;
    public Text goldText;

    public void Setup()
    {
        foreach (AchievementPanel old in content.GetComponentsInChildren<AchievementPanel>())
        {
            Destroy(old.gameObject);
        }
        foreach (Achievement ach in AchievementsManager.achs)
        {
            AchievementPanel panel = Instantiate(panelPrefab, content.position, Quaternion.identity);
            panel.transform.parent = content;
            panel.Setup(ach);
        }
        int floor = AchievementsManager.CurrentXPFloor;
        int next = AchievementsManager.XPToNextLevel;
        levelText.text = XLocalization.Get("Level") + " " + (AchievementsManager.CurrentLvl + 1);
        xpText.text = AchievementsManager.CurrentXP + "/" + next;
        // At the top level the next threshold is the floor itself: the bar stays full.
        xpBar.fillAmount = next > floor ? (float)(AchievementsManager.CurrentXP - floor) / (next - floor) : 1f;
        goldText.text = XLocalization.Get("Gold") + ": " + AchievementsManager.CurrentGold;
    }
}
