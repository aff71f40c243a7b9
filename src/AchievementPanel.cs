/*
 * Shows one achievement as a list row. Setup writes the localized name and description, tints the
 * row by unlock state, fills a progress bar and, when an unlocked reward is unclaimed, shows a
 * gold button that claims it. Clicking the row opens sharing for the achievement stored by Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementPanel : MonoBehaviour, IPointerClickHandler
{
    public Text nameField;
    public Text descriptionField;
    public Color lockedColor;
    public Color unlockedColor;
    public Achievement achievement;
    public Button rewardButton;
    public Image progressImage;

    /// <summary>
    /// Sets the controls with given achievement
    /// </summary>
	/// <param name="ach">achievement to show info about</param>
    public void Setup(Achievement ach)
    {
        if (nameField != null)
        {
            nameField.text = XLocalization.Get(ach.name);
        }
        if (descriptionField != null)
        {
            descriptionField.text = ach.Description;
        }
        // Unlocked compares stored progress with MaxProgress, which is the current level's
        // threshold for repeated achievements.
        GetComponent<Image>().color = ach.Unlocked ? unlockedColor : lockedColor;
        // Kept so OnPointerClick can name the achievement later.
        achievement = ach;

        if (rewardButton != null)
        {
            // The button appears only for an unclaimed, unlocked reward with positive gold; in
            // every other case it is hidden.
            if (!ach.rewardReceived && ach.Unlocked && ach.RewardedGold > 0)
            {
                rewardButton.gameObject.SetActive(true);
                rewardButton.GetComponentInChildren<Text>().text = "+" + ach.RewardedGold;
                rewardButton.onClick.AddListener(() =>
                {
                    ach.rewardReceived = true;
                    // RewardedGold is read before NextLevel, so the player gets the gold of the
                    // level just claimed.
                    AchievementsManager.AddGold(ach.RewardedGold);
                    rewardButton.gameObject.SetActive(false);
                    // For function-based repeated achievements, or manual ones whose level index
                    // is below the level count, the claim flag is cleared and the level advanced,
                    // so the next threshold and reward apply.
                    if ((ach.repeated && ach.calculatingMethod == Achievement.CalculatingMethod.FUNCTION) || (ach.calculatingMethod == Achievement.CalculatingMethod.MANUAL && ach.currentLevel < ach.achLevels.Count))
                    {
                        ach.rewardReceived = false;
                        ach.NextLevel();
                    }
                    // Rebuilds the profile window so this row is drawn again with its new state.
                    GetComponentInParent<ProfileWindow>().Setup();
                });
            }
            else
            {
                rewardButton.gameObject.SetActive(false);
            }
        }
        if (progressImage != null)
        {
            // The cast avoids integer division, which would give 0; for example 3 of 10 fills 0.3.
            progressImage.fillAmount = (float)ach.CurrentProgress / ach.MaxProgress;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty,
                string.Format("I got the achievement: {0}", achievement.name), null);
    }
			
}
