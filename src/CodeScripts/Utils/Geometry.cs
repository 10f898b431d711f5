using System.Collections.Generic;
using UnityEngine;

public static class Geometry
{
    /// <summary>
    /// Le point est-il dans la forme, contours extérieurs et trous confondus (règle pair-impair dans le plan x/z) ?
    /// pBorder n'est pas distingué par cette règle.
    /// </summary>
    public static bool InsideShape(Vector3 pPoint, List<List<Vector3>> pRings, bool pBorder)
    {
        bool lInside = false;
        foreach (List<Vector3> lRing in pRings)
        {
            for (int i = 0, j = lRing.Count - 1; i < lRing.Count; j = i++)
            {
                if ((lRing[i].z > pPoint.z) != (lRing[j].z > pPoint.z)
                    && pPoint.x < (lRing[j].x - lRing[i].x) * (pPoint.z - lRing[i].z) / (lRing[j].z - lRing[i].z) + lRing[i].x)
                {
                    lInside = !lInside;
                }
            }
        }
        return lInside;
    }
}
