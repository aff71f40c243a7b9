// Stand-ins for the in-app store (billing), the social share sheet and the game-services
// leaderboard (sign-in), none of which is rebuilt: each prints what it was asked.
// The store answers unpaid and sells nothing.
using UnityEngine;

namespace Stores
{
    public static class ShopUI
    {
        public static void Show() => Debug.Log("Shop opened: nothing is bought (unpaid)");
    }
}

public class SharingUI
{
    public static SharingUI Instance = new SharingUI();

    public void Show(string title, string subject, string url, string text, System.Action onShared) =>
        Debug.Log(title + ": " + text);
}

public static class MultiplayerPanel
{
    public static void ShowLeaderboard() => Debug.Log("Leaderboard opened");
}
