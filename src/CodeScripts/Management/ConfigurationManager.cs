using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// La configuration de l'application, lue dans StreamingAssets/configuration.json.
/// </summary>
public static class ConfigurationManager
{
    static JSONNode mConfig;

    public static void Load(JSONNode pConfig)
    {
        mConfig = pConfig;
    }

    /// <summary>L'url du noeud ouvert au démarrage.</summary>
    public static string HomeUrl
    {
        get { return mConfig["HomeUrl"]; }
    }

    /// <summary>La classe des items du fil d'ariane.</summary>
    public static string Breadcrumb
    {
        get { return mConfig["Breadcrumb"]; }
    }

    /// <summary>Le dossier des médias, relatif à StreamingAssets.</summary>
    public static string MediaFolder
    {
        get { return mConfig["MediaFolder"]; }
    }

    /// <summary>Les modules activés (noms de classes, ou de fonctions comme "Paging").</summary>
    public static IEnumerable<string> Modules
    {
        get { return mConfig["Modules"].Keys; }
    }

    /// <summary>Le fichier des états ouvert/fermé des lieux, dans StreamingAssets.</summary>
    public static string OpenCloseFile
    {
        get { return mConfig["OpenCloseFile"]; }
    }

    public static bool GetModuleActivation(string pName, bool pDefault)
    {
        JSONNode lValue = mConfig["Modules"][pName];
        return lValue == null ? pDefault : lValue.AsBool;
    }

    /// <summary>Les coordonnées Lambert 93 de la table.</summary>
    public static GPSCoords TabCoord
    {
        get
        {
            GPSCoords lCoords;
            ReadCoord("TabCoord", out lCoords);
            return lCoords;
        }
    }

    /// <summary>Les coordonnées Lambert 93 du centre des isochrones, du départ des trajets ; false si absentes.</summary>
    public static bool IsoCoord(out GPSCoords pCoords)
    {
        return ReadCoord("IsoCoord", out pCoords);
    }

    public static bool DefaultCenterForJourneyCoord(out GPSCoords pCoords)
    {
        return ReadCoord("DefaultCenterForJourneyCoord", out pCoords);
    }

    /// <summary>L'adresse du service openrouteservice (jusqu'à v2/) et sa clé.</summary>
    public static string OrsUrl
    {
        get { return mConfig["OrsUrl"]; }
    }

    public static string OrsKey
    {
        get { return mConfig["OrsKey"]; }
    }

    static bool ReadCoord(string pKey, out GPSCoords pCoords)
    {
        JSONNode lCoords = mConfig[pKey];
        pCoords = new GPSCoords(lCoords[0].AsFloat, lCoords[1].AsFloat);
        return lCoords != null;
    }
}
