using UnityEngine;

public static class MathUtils
{
    /// <summary>
    /// a * (x + z)^pow + b * x + c, truncated to int.
    /// </summary>
    public static int QuadFunc(int a, int b, int c, int x, int z, int pow)
    {
        return (int)(a * Mathf.Pow(x + z, pow) + b * x + c);
    }
}
