using UnityEngine;

/// <summary>
/// Interpolations des animations.
/// </summary>
public static class Mathfx
{
    /// <summary>Interpolation lissée au début et à la fin.</summary>
    public static float Hermite(float pStart, float pEnd, float pValue)
    {
        return Mathf.Lerp(pStart, pEnd, pValue * pValue * (3.0f - 2.0f * pValue));
    }

    public static Vector3 Hermite(Vector3 pStart, Vector3 pEnd, float pValue)
    {
        return new Vector3(Hermite(pStart.x, pEnd.x, pValue), Hermite(pStart.y, pEnd.y, pValue), Hermite(pStart.z, pEnd.z, pValue));
    }
}
