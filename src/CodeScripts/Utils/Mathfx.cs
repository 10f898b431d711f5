/*
 * Easing curves that move from pStart to pEnd by a progress value. Hermite eases in and out
 * through smoothstep, 3t² - 2t³, and works per component for Vector3; Berp overshoots and settles
 * back; Lerp clamps.
 */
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

    public static float Berp(float pStart, float pEnd, float pValue)
    {
        pValue = Mathf.Clamp01(pValue);
        // Rises past 1 before settling: t = 0.5 gives about 0.657 * 1.6, which is about 1.05,
        // while t = 1 gives exactly 1.
        pValue = (Mathf.Sin(pValue * Mathf.PI * (0.2f + 2.5f * pValue * pValue * pValue)) * Mathf.Pow(1f - pValue, 2.2f) + pValue) * (1f + (1.2f * (1f - pValue)));
        return pStart + (pEnd - pStart) * pValue;
    }

    public static float Lerp(float pStart, float pEnd, float pValue)
    {
        return Mathf.Lerp(pStart, pEnd, pValue);
    }
}
