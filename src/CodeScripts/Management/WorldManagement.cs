using UnityEngine;

/// <summary>
/// Le terrain du monde : un sol plat à la hauteur 0.
/// </summary>
public class WorldManagement
{
    public Vector3[] VerticalProjectPositionsOnTerrain(Vector3[] pPositions)
    {
        Vector3[] lProjected = new Vector3[pPositions.Length];
        for (int i = 0; i < pPositions.Length; i++)
        {
            lProjected[i] = new Vector3(pPositions[i].x, 0, pPositions[i].z);
        }
        return lProjected;
    }
}
