using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject pour les tests de l'API ORS
/// </summary>
public class TestORS : MonoBehaviour
{

    private IEnumerator Start()
    {
        Vector2 pointA = new Vector2(3.090063f, 45.773853f); //Clermont - Ferrand
        Vector2 pointB = new Vector2(2.295178f, 48.857956f); //paris
        Vector2 pointC = new Vector2(3.105265f, 45.732815f); //situé au milieux de 3 noeuds

        ORS.Direction lDirec = new ORS.Direction("tmp.json");

        // Ranges are metres, from 120 km down to 5 km, driving around pointA.
        ORS.Isochrone lIso = new ORS.Isochrone("iso.json", ORS.TransportProfile.DrivingCar, new List<Vector2>() { pointA }, new List<int>() { 120*1000, 90 * 1000, 50 * 1000, 25 * 1000,  10 * 1000, 5 * 1000 }, ORS.IsochroneRangeType.Distance);
        yield return lIso.GetIsochrones();
    }

}
