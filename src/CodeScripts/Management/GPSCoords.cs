using UnityEngine;

/// <summary>
/// Coordonnées : longitude/latitude en WGS84, ou x/y en Lambert 93.
/// </summary>
public struct GPSCoords
{
    public float longitude;
    public float latitude;

    public GPSCoords(float pLongitude, float pLatitude)
    {
        longitude = pLongitude;
        latitude = pLatitude;
    }

    public Vector2 ToVector2()
    {
        return new Vector2(longitude, latitude);
    }

    public Vector3 ToVector3()
    {
        return new Vector3(longitude, 0, latitude);
    }
}
