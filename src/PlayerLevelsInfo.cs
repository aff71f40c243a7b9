/// <summary>
/// Coefficients of the level thresholds: A * (level + Z)^Pow + B * level + C.
/// </summary>
public class PlayerLevelsInfo
{
    public int levelAMod;
    public int levelBMod;
    public int levelCMod;
    public int levelZMod;
    public int levelPow;
}
