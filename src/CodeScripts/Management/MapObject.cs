using UnityEngine;

/// <summary>
/// L'objet 3D d'un noeud de données sur la carte.
/// </summary>
public class MapObject : MonoBehaviour
{
}

/// <summary>
/// Un noeud placé en un point (Lambert 93).
/// </summary>
public class Point : MapObject
{
    public GPSCoords GPSCoord;
}
