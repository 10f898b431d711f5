/*
 * Asks openrouteservice for the zones reachable around points and groups the returned polygon
 * rings by range value, converted to Lambert 93. The constructor builds the service path and JSON
 * body. The GetIsochrones coroutine calls Ask, then fills IsoZonesLambert93 from mAnswer.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace ORS
{
    /// <summary>
    /// Les zones atteignables autour de points pour chaque valeur de range (mètres ou secondes), en Lambert 93.
    /// </summary>
    public class Isochrone : OrsRequest
    {
        readonly string mService;
        readonly string mBody;
        public List<int> range;
        /// <summary>Les contours (extérieurs et trous) de chaque valeur de range.</summary>
        public Dictionary<int, List<List<Vector2>>> IsoZonesLambert93 = new Dictionary<int, List<List<Vector2>>>();

        public Isochrone(string pPath, TransportProfile pProfile, List<Vector2> pLocations, List<int> pRange, IsochroneRangeType pRangeType)
            : base(pPath)
        {
            range = pRange;
            mService = "isochrones/" + EnumToString.Convert(pProfile);
            // For example, range [300,600] with Time gives "range":[300,600],"range_type":"time".
            mBody = "{\"locations\":" + ToJson(pLocations) + ",\"range\":[" + string.Join(",", range) + "],\"range_type\":\"" + EnumToString.Convert(pRangeType) + "\"}";
        }

        public IEnumerator GetIsochrones()
        {
            yield return Ask(mService, mBody);
            JSONNode lFeatures = mAnswer["features"];
            for (int i = 0; i < lFeatures.Count; i++)
            {
                // Each feature's properties.value keys the dictionary. With several locations,
                // features sharing a value append to the same list, so that list holds the rings
                // of every point.
                int lValue = lFeatures[i]["properties"]["value"].AsInt;
                // The dictionary is never cleared, so a second call appends more rings under the
                // same keys.
                if (!IsoZonesLambert93.ContainsKey(lValue))
                {
                    IsoZonesLambert93[lValue] = new List<List<Vector2>>();
                }
                JSONNode lRings = lFeatures[i]["geometry"]["coordinates"];
                for (int j = 0; j < lRings.Count; j++)
                {
                    // In a GeoJSON Polygon the first ring is the outer contour and the rest are
                    // holes. They are added flat, in that order.
                    IsoZonesLambert93[lValue].Add(ToLambert93(lRings[j]));
                }
            }
        }
    }
}
