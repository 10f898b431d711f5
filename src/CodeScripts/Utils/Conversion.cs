/*
 * Converts points between Lambert 93 metres and WGS84 degrees, both carried in GPSCoords; a
 * Lambert point keeps X (easting) in longitude and Y (northing) in latitude. The two methods are
 * inverses: one goes from latitude to isometric latitude to cone radius and angle, and the other
 * goes back the same way.
 */
using System;

/// <summary>
/// Lambert 93 <-> WGS84 (GRS80), formules de l'IGN (latitude isométrique, projection conique conforme).
/// </summary>
public static class Conversion
{
    const double cE = 0.0818191910428158;
    const double cN = 0.7256077650532670;
    const double cC = 11754255.426096;
    const double cXs = 700000;
    const double cYs = 12655612.049876;
    const double cLambda0 = 3 * Math.PI / 180;

    public static GPSCoords Lambert93ToWGS84(GPSCoords pLambert)
    {
        double lDx = pLambert.longitude - cXs;
        double lDy = cYs - pLambert.latitude;
        // Inverts the cone radius of WGS84ToLambert93, lRadius = cC * exp(-cN * isometric), using
        // the point's distance to (cXs, cYs).
        double lIsometric = -Math.Log(Math.Sqrt(lDx * lDx + lDy * lDy) / cC) / cN;
        // latitude à partir de la latitude isométrique, par itérations
        double lLatitude = 2 * Math.Atan(Math.Exp(lIsometric)) - Math.PI / 2;
        for (int i = 0; i < 10; i++)
        {
            double lESin = cE * Math.Sin(lLatitude);
            lLatitude = 2 * Math.Atan(Math.Pow((1 + lESin) / (1 - lESin), cE / 2) * Math.Exp(lIsometric)) - Math.PI / 2;
        }
        return new GPSCoords((float)((cLambda0 + Math.Atan(lDx / lDy) / cN) * 180 / Math.PI), (float)(lLatitude * 180 / Math.PI));
    }

    public static GPSCoords WGS84ToLambert93(GPSCoords pWGS)
    {
        double lLatitude = pWGS.latitude * Math.PI / 180;
        double lESin = cE * Math.Sin(lLatitude);
        double lIsometric = Math.Log(Math.Tan(Math.PI / 4 + lLatitude / 2) * Math.Pow((1 - lESin) / (1 + lESin), cE / 2));
        double lRadius = cC * Math.Exp(-cN * lIsometric);
        double lGamma = cN * (pWGS.longitude * Math.PI / 180 - cLambda0);
        // The float cast keeps Y near 6 600 000 only to steps of 0.5 m, and X near 700 000 to
        // steps of 0.0625 m.
        return new GPSCoords((float)(cXs + lRadius * Math.Sin(lGamma)), (float)(cYs - lRadius * Math.Cos(lGamma)));
    }
}
