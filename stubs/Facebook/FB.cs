// Stand-in for the Facebook SDK's analytics (a sign-in service, not rebuilt). Nothing in the
// game initializes the SDK, so IsInitialized stays false; an event is printed.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized => false;
        public static void LogAppEvent(string logEvent) => UnityEngine.Debug.Log("FB event: " + logEvent);
    }
}
