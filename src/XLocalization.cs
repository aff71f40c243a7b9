/// <summary>
/// The game's texts are written in English and serve as their own keys; no other table ships.
/// </summary>
public static class XLocalization
{
    public static string Get(string key)
    {
        return key;
    }
}
