using UnityEngine;

public interface ICoordinatesSystem
{
    Vector3[] GPSToWorld(Vector2[] pLambert93);
}

/// <summary>
/// Monde linéaire autour des coordonnées de la table : un mètre Lambert 93 par unité, x vers l'est, z vers le nord.
/// </summary>
public class LinearCoordinatesSystem : ICoordinatesSystem
{
    readonly Vector2 mOrigin;

    public LinearCoordinatesSystem(GPSCoords pTabCoord)
    {
        mOrigin = pTabCoord.ToVector2();
    }

    public Vector3[] GPSToWorld(Vector2[] pLambert93)
    {
        Vector3[] lWorld = new Vector3[pLambert93.Length];
        for (int i = 0; i < pLambert93.Length; i++)
        {
            lWorld[i] = new Vector3(pLambert93[i].x - mOrigin.x, 0, pLambert93[i].y - mOrigin.y);
        }
        return lWorld;
    }
}
