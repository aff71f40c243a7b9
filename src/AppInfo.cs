using UnityEngine;

public class AppInfo
{
    public static AppInfo Instance = new AppInfo();

    /// <summary>
    /// A paused app stops game time.
    /// </summary>
    public bool Pause
    {
        get { return Time.timeScale == 0; }
        set { Time.timeScale = value ? 0 : 1; }
    }
}
