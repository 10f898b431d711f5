using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using System.IO;
using System.Text;

/// <summary>
/// This module generate and play the isochrone area travelle by person in what timed
/// Genere les zones atteignable par personnes en fonction du temps 
/// </summary>
public class IsochroneModule: MonoBehaviour,IModule
{
    /// <summary>
    ///  Key : type IsochroneRangeType . Value Dictionary : key TransportProfile, Value list of int of isorange value
    /// </summary>
    private static Dictionary<ORS.IsochroneRangeType, Dictionary<ORS.TransportProfile, List<int>>> rangesByTypeAndProfile = new Dictionary<ORS.IsochroneRangeType, Dictionary<ORS.TransportProfile, List<int>>> {
        { ORS.IsochroneRangeType.Distance,new Dictionary<ORS.TransportProfile, List<int>>(){
            { ORS.TransportProfile.DrivingCar, new List<int>(){ 1000,5000,10000,25000,50000,75000,100000,120000 } },
            { ORS.TransportProfile.CyclingRegular, new List<int>(){ 500,1000,2500,5000,10000,20000,25000,35000,50000,80000 } },
            { ORS.TransportProfile.FootWalking, new List<int>(){ 100,200,500,1000,2000,5000,10000,30000 } }
        } },
        { ORS.IsochroneRangeType.Time,new Dictionary<ORS.TransportProfile, List<int>>(){
            { ORS.TransportProfile.DrivingCar, new List<int>() { 5 * 60, 10 * 60, 15 * 60, 25 * 60, 60 * 60 }},
            { ORS.TransportProfile.CyclingRegular, new List<int>() { 5 * 60, 10 * 60, 15 * 60, 25 * 60, 60 * 60, 75 * 60 }},
            { ORS.TransportProfile.FootWalking, new List<int>() { 5 * 60, 10 * 60, 15 * 60, 25 * 60, 60 * 60, 75 * 60 }},
        } }
    };

    
    /// <summary>
    /// Static, so the isochrones are fetched once per process and shared by every instance. Null
    /// means not generated yet. Keys are range type, then profile.
    /// </summary>
    private static Dictionary<ORS.IsochroneRangeType, Dictionary<ORS.TransportProfile, ORS.Isochrone>> IsoByRangeAndProfile = null;

    private Style currentStyle;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public bool SetMode(int pMode)
    {
        return true;
    }

    public IEnumerator Setup(Style pStyle, List<DataNode> pNode = null, string pLanguage = "fr")
    {
        currentStyle = pStyle;
        yield return GenerateAllIsochrones();
    }

    private IEnumerator GenerateAllIsochrones()
    {
        // The dictionary is assigned before any download, so a Setup started while another is
        // still generating returns at once and sees only the profiles finished so far.
        if(IsoByRangeAndProfile != null)
        {
            //already set !
            yield break;
        }

        IsoByRangeAndProfile = new Dictionary<ORS.IsochroneRangeType, Dictionary<ORS.TransportProfile, ORS.Isochrone>>();
        IsoByRangeAndProfile.Add(ORS.IsochroneRangeType.Distance, new Dictionary<ORS.TransportProfile, ORS.Isochrone>());
        IsoByRangeAndProfile.Add(ORS.IsochroneRangeType.Time, new Dictionary<ORS.TransportProfile, ORS.Isochrone>());

        //Get GPS coord from config
        GPSCoords lCoordsLambert;
        // The centre falls back to the table coordinate when no isochrone coordinate is
        // configured. Both are Lambert 93 until converted below.
        if(!ConfigurationManager.IsoCoord(out lCoordsLambert))
        {
            lCoordsLambert = ConfigurationManager.TabCoord;
        }
        //Switch to WGS84
        GPSCoords lCoordWGS = Conversion.Lambert93ToWGS84(lCoordsLambert);

        //Create dir if not exists
        string dirPath = Path.Combine(MediaManager.GetInstance().MediaFolder, "Isochrones");
        Directory.CreateDirectory(dirPath);
        //base filename path
        string baseFilename = Path.Combine(dirPath, lCoordsLambert.longitude + "_" + lCoordsLambert.latitude);

        // All six range/profile pairs must be generated, because GetSmallestZoneValue indexes
        // IsoByRangeAndProfile without checking and would throw KeyNotFoundException for a missing
        // pair.
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Distance, ORS.TransportProfile.DrivingCar);
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Distance, ORS.TransportProfile.CyclingRegular);
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Distance, ORS.TransportProfile.FootWalking);
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Time, ORS.TransportProfile.DrivingCar);
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Time, ORS.TransportProfile.CyclingRegular);
        yield return GenerateIsochrone(baseFilename, lCoordWGS, ORS.IsochroneRangeType.Time, ORS.TransportProfile.FootWalking);
    }

    /// <summary>
    /// Generate directly the isochrone area for the variable IsoByRangeAndProfile
    /// </summary>
    /// <param name="baseFilename"> full path without extension</param>
    /// <param name="wgs"></param>
    /// <param name="range"></param>
    /// <param name="trProfile"></param>
    /// <returns></returns>
    private IEnumerator GenerateIsochrone(string baseFilename, GPSCoords wgs, ORS.IsochroneRangeType range, ORS.TransportProfile trProfile)
    {

        Vector2 coords = new Vector2(wgs.longitude, wgs.latitude);
        string rangeName = ORS.EnumToString.Convert(range);
        string profileName = ORS.EnumToString.Convert(trProfile);
        string fullPath = baseFilename + "_" + rangeName + "_" + profileName +  ".json";

        // The range list comes from rangesByTypeAndProfile. Time values are seconds (5 * 60 = 300
        // s) and distance values are metres.
        ORS.Isochrone lIso = new ORS.Isochrone(fullPath, trProfile, new List<Vector2>() { coords }, rangesByTypeAndProfile[range][trProfile], range);
        yield return lIso.GetIsochrones();
        // Add throws on a duplicate profile. The null guard in GenerateAllIsochrones keeps each
        // pair from being added twice.
        IsoByRangeAndProfile[range].Add(trProfile, lIso);
    }





    /// <summary>
    /// Return the smallest zone of reachable area travelled by the specific transport on distance of time
    /// if return maxvalue : no value for this data
    /// Retourne la plus petites zones atteignable par personnes en fonction du temps depuis la position d'un noeud donnée
    /// si return maxvalue pas de valeur de zone pour ce noeud
    /// </summary>
    /// <param name="pData">data</param>
    /// <param name="range">type of range of isochrone</param>
    /// <param name="trProfile">transport profile</param>
    /// <returns></returns>
    public int GetSmallestZoneValue(DataNode pData, ORS.IsochroneRangeType range, ORS.TransportProfile trProfile)
    {

        //the isochrone must be generate for the range type and the profile transport
        //L'isochrone doit avoir été généré avec le bon type de range (time ou distance) et le bon mode de transport
        ORS.Isochrone lIso = IsoByRangeAndProfile[range][trProfile];
        // A null MapObject or a non-Point object gives the Int32.MaxValue sentinel.
        if (pData.MapObject != null && pData.MapObject is Point)
        {
            
            // Point.GPSCoord holds Lambert 93 values (JourneyModule converts it to WGS84), which
            // matches the IsoZonesLambert93 polygons.
            Vector3 nodePosition = (pData.MapObject as Point).GPSCoord.ToVector3();

            //iterate on all zone of isochrone, but you can have several area for one isochronte type Value.
            //So test if the node position is inside an area and return the smallest isochrone value
            for(int i=0; i < lIso.range.Count; i++)
            {
                // The first range whose zone holds the node is returned. That is the smallest only
                // while lIso.range is ascending, as every list in rangesByTypeAndProfile is.
                List<List<Vector3>> areaVector = new List<List<Vector3>>();

                // One range value can have several polygons, and they are all tested together.
                List<List<Vector2>> Area = lIso.IsoZonesLambert93[lIso.range[i]];
                for (int j = 0; j < Area.Count; j++)
                {
                    //convert vector2 to vector3
                    List<Vector3> lAreaVector = new List<Vector3>();
                    for(int k = 0; k < Area[j].Count; k++)
                    {
                        // Zone points are laid in the x/z plane at height 0.
                        lAreaVector.Add(new Vector3(Area[j][k].x, 0, Area[j][k].y));
                    }
                    areaVector.Add(lAreaVector);
                }
                //ok the node is in the area of isochrone value range[i]
                if(Geometry.InsideShape(nodePosition,areaVector, false))
                {
                    return lIso.range[i];
                }

            }
        }
        // Int32.MaxValue means outside every zone or not a point. GetStringOfSmallesZoneValue
        // checks for it.
        return Int32.MaxValue;
    }

    /// <summary>
    /// Return a string with the value in fonction of range type, and can specify the transport profile
    /// Retourne la chaine de caractère correspondant, en fonction du type de range, avec possibilité de spécifier le moyen de transport
    /// </summary>
    /// <param name="pData"></param>
    /// <param name="range"></param>
    /// <param name="trProfile"></param>
    /// <param name="specifyTransport"></param>
    /// <returns></returns>
    public string GetStringOfSmallesZoneValue(DataNode pData, ORS.IsochroneRangeType range, ORS.TransportProfile trProfile, bool specifyTransport)
    {
        StringBuilder lSb = new StringBuilder();

        int isoValue = GetSmallestZoneValue(pData, range, trProfile);
        if(isoValue != Int32.MaxValue)
        {
            lSb.Append("A moins de");
            switch (range)
            {
                case ORS.IsochroneRangeType.Time:
                    // isoValue is in seconds, e.g. 900 gives "15min", 3600 gives "1h00" and 4500
                    // gives "1h15".
                    TimeSpan time = new TimeSpan(0,0, isoValue);
                    if (time.Hours == 0)
                    {
                        lSb.Append(" " + time.Minutes + "min");
                    }
                    else
                    {
                        lSb.Append(" " + time.Hours + "h" + time.Minutes.ToString("00"));
                    }

                    break;

                case ORS.IsochroneRangeType.Distance:
                    // The value is in metres, e.g. 500 gives "500m" and 2500 gives "2.5km". The
                    // float's decimal separator follows the current culture.
                    if(isoValue < 1000)
                    {
                        lSb.Append(" " + isoValue + "m");
                    }
                    else
                    {
                        lSb.Append(" " + isoValue /1000f + "km");
                    }                    

                    break;

                default:
                    break;

            }
        }
        else
        {
            lSb.Append("A plus de");
            // The last entry is the largest range because the lists are ascending. For example,
            // FootWalking time gives "A plus de 1h15" and DrivingCar distance gives "A plus de
            // 120km".
            int longestIsochronValue = rangesByTypeAndProfile[range][trProfile].Last();

            switch (range)
            {
                case ORS.IsochroneRangeType.Time:
                    TimeSpan time = new TimeSpan(0, 0, longestIsochronValue);
                    // The hour form is always used here. Every largest time value in the table is
                    // at least 60 min.
                    lSb.Append(" " + time.Hours + "h" + time.Minutes.ToString("00"));                  
                    break;

                case ORS.IsochroneRangeType.Distance:
                    // Integer division truncates, e.g. 80000 gives 80km. Every largest distance in
                    // the table is a multiple of 1000.
                    lSb.Append(" " + longestIsochronValue / 1000 + "km");
                    break;

                default:
                    break;
            }


        }
        // The suffix is in French. A profile outside the three listed adds nothing.
        if (specifyTransport)
        {
            switch (trProfile)
            {
                case ORS.TransportProfile.CyclingRegular:
                    lSb.Append(" à vélo");
                break;

                case ORS.TransportProfile.DrivingCar:
                    lSb.Append(" en voiture");
                break;

                case ORS.TransportProfile.FootWalking:
                    lSb.Append(" à pied");
                break;
                default:
                break;
            }
        }


        return lSb.ToString();
    }


    public void UpdateModule()
    {

    }
    public void UpdateLanguage()
    {
    }
}
