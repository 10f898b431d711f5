/*
 * Turns a data node into a drawn route. JourneyModule asks the ORS direction service for a path
 * from a configured origin to the node's point and builds a track object from it.
 * JourneyModuleStyle registers the style entry tied to this module. Setup only stores the style,
 * so it has to run before GetTrackFromDefaultCenter, which passes that style to the track builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// Style enumeration entry whose reference class is "JourneyModule" and which is listed under the
/// module menu.
/// </summary>
public class JourneyModuleStyle : InfosEnum
{
    public JourneyModuleStyle(string name, InfosType type, string description)
        : base(name, type, description)
    {
    }

    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "JourneyModule";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.Module;
    }

}
public class JourneyModule : MonoBehaviour,IModule
{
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
        yield break;
    }

    public void UpdateModule()
    {

    }

    public void UpdateLanguage()
    {
    }

    /// <summary>
    /// Coroutine. The callback receives null when the node's map object is not a Point; otherwise
    /// it receives the track GameObject built from the fetched direction.
    /// </summary>
    public IEnumerator GetTrackFromDefaultCenter(DataNode pNode, ORS.TransportProfile pProfile, UnityEngine.Events.UnityAction<GameObject> pCallback)
    {
        Debug.Log("start get journey");
        GPSCoords lGPSOrigin;

        if (!ConfigurationManager.DefaultCenterForJourneyCoord(out lGPSOrigin))
        {
            lGPSOrigin = ConfigurationManager.TabCoord;
        }

        // Both the configured origin and the node's point are held in Lambert93, while the
        // direction request is given WGS84 coordinates.
        lGPSOrigin = Conversion.Lambert93ToWGS84(lGPSOrigin);

        GPSCoords lGPSDest;
        
        if(!(pNode.MapObject != null && pNode.MapObject is Point))
        {
            pCallback?.Invoke(null);
            Debug.Log("not a point !");
            yield break;
        }

        lGPSDest = (pNode.MapObject as Point).GPSCoord;
        lGPSDest = Conversion.Lambert93ToWGS84(lGPSDest);
       
        string dirPath = Path.Combine(MediaManager.GetInstance().MediaFolder, "journeys");
        Directory.CreateDirectory(dirPath);

        // One cached JSON file per node id and transport profile, stored in the "journeys" folder
        // of the media folder.
        string fullPath = Path.Combine(dirPath, pNode.Id + "_" + ORS.EnumToString.Convert(pProfile) + ".json");

        List<Vector2> directionCoords = new List<Vector2>() { lGPSOrigin.ToVector2(), lGPSDest.ToVector2() };
        ORS.Direction lDir = new ORS.Direction(fullPath, pProfile, directionCoords, false, "fr", ORS.DirectionJourneyPreference.Recommended);
        yield return lDir.GetDirection();

        ICoordinatesSystem lCoordSystem = BaseApplication.GetInstance().CoordSystem;
        WorldManagement WorldMngInstance = BaseApplication.GetInstance().WorldMng;
        // The direction path comes back in Lambert93. It is mapped to world positions and
        // projected vertically onto the terrain before the track is built with the stored style.
        GameObject lJourney = TrackBuilder.CreateTrack(WorldMngInstance.VerticalProjectPositionsOnTerrain(lCoordSystem.GPSToWorld(lDir.DirectionPath_Lambert93.ToArray())), currentStyle);
        Debug.Log("CallBack");
        pCallback?.Invoke(lJourney);
    }
}
