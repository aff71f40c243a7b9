using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene anew: the engine's objects, the saved preferences and the
// achievement events that the last scene subscribed.
static class Scene
{
    public static ExampleGame New(bool debug = false)
    {
        EngineHost.Unload();
        PlayerPrefs.DeleteAll();
        foreach (string e in new[] { "OnUnlock", "OnLevelUp" })
            typeof(AchievementsManager).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        return new ExampleGame(debug);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
