/*
 * Asks openrouteservice for a route through the given points and keeps its path in Lambert 93. The
 * constructor only stores the options. GetDirection, run as a coroutine, builds the JSON body and
 * waits on OrsRequest.Ask, which uses the cache file at pPath. It then converts the first
 * feature's coordinates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ORS
{
    /// <summary>
    /// Le trajet passant par des points (WGS84), en Lambert 93.
    /// </summary>
    public class Direction : OrsRequest
    {
        readonly TransportProfile mProfile;
        readonly List<Vector2> mCoords;
        readonly bool mInstructions;
        readonly string mLanguage;
        readonly DirectionJourneyPreference mPreference;
        public List<Vector2> DirectionPath_Lambert93 = new List<Vector2>();

        public Direction(string pPath, TransportProfile pProfile = TransportProfile.DrivingCar, List<Vector2> pCoords = null, bool pInstructions = false, string pLanguage = "fr", DirectionJourneyPreference pPreference = DirectionJourneyPreference.Recommended)
            : base(pPath)
        {
            mProfile = pProfile;
            mCoords = pCoords;
            mInstructions = pInstructions;
            mLanguage = pLanguage;
            mPreference = pPreference;
        }

        public IEnumerator GetDirection()
        {
            // For example the service is "directions/driving-car/geojson", and the body is
            // {"coordinates":[[lon,lat],...],"instructions":false,"language":"fr","preference":"recommended"}.
            yield return Ask("directions/" + EnumToString.Convert(mProfile) + "/geojson", "{\"coordinates\":" + ToJson(mCoords) + ",\"instructions\":" + (mInstructions ? "true" : "false") + ",\"language\":\"" + mLanguage + "\",\"preference\":\"" + EnumToString.Convert(mPreference) + "\"}");
            // Only the first feature is read; its GeoJSON LineString coordinates are a flat list
            // of [lon,lat] points.
            DirectionPath_Lambert93 = ToLambert93(mAnswer["features"][0]["geometry"]["coordinates"]);
        }
    }
}
