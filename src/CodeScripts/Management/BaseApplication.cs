/*
 * Start does all the setup. It parses configuration.json, styles.json and data.json from
 * StreamingAssets and builds the data tree. It creates the media folder manager, the canvas, an
 * orthographic camera and a coordinate system centred on the table coordinates, then places a
 * Point on the map for each node that has Lambert 93 coordinates. Next it creates a GameObject for
 * each configured module name that is an IModule type and is switched on, and starts its Setup
 * coroutine. Only then does it add the MenuManager and navigate to the home url.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Le démarrage de l'application : charge la configuration, les styles et les données, crée le canvas,
/// les objets de la carte et les modules de la configuration, puis ouvre le noeud d'accueil.
/// </summary>
public class BaseApplication : MonoBehaviour
{
    /// <summary>
    /// Set by the latest Awake; GetInstance returns null before any Awake has run.
    /// </summary>
    static BaseApplication mInstance;
    /// <summary>
    /// Static, so it is shared across instances; Awake clears it so GetModule only finds modules
    /// created by the latest start.
    /// </summary>
    static List<IModule> mModules = new List<IModule>();

    public Canvas MainCanvas { get; private set; }
    public MenuManager MenuMgr { get; private set; }
    public CameraManager CameraMgr { get; private set; }
    public ICoordinatesSystem CoordSystem { get; private set; }
    public Display3D Disp3D { get; private set; }
    public WorldManagement WorldMng { get; private set; } = new WorldManagement();

    public static BaseApplication GetInstance()
    {
        return mInstance;
    }

    /// <summary>Le module de ce type s'il a été créé.</summary>
    public static bool GetModule<T>(out T pModule)
    {
        // Returns the first module, in creation order, that is a T.
        foreach (IModule lModule in mModules)
        {
            if (lModule is T)
            {
                pModule = (T)lModule;
                return true;
            }
        }
        // With no match pModule is the default of T, which is null for a class such as
        // OpenCloseModule.
        pModule = default(T);
        return false;
    }

    void Awake()
    {
        mInstance = this;
        mModules.Clear();
    }

    void Start()
    {
        // Must come first: every ConfigurationManager property read below indexes this JSON.
        ConfigurationManager.Load(ReadJson("configuration.json"));
        Style.Load(ReadJson("styles.json"));
        DataNode lRoot = new DataNode(ReadJson("data.json"), null);
        // The constructor registers the object as the MediaManager instance, so no variable is
        // kept here.
        new MediaManager(Path.Combine(Application.streamingAssetsPath, ConfigurationManager.MediaFolder));

        MainCanvas = Instantiate(Resources.Load<GameObject>("MainCanvas")).GetComponent<Canvas>();
        // La caméra, sur l'origine : 8 m par pixel.
        CameraMgr = new CameraManager(new GameObject("Camera").AddComponent<Camera>());
        CameraMgr.GetCamera().orthographic = true;
        CameraMgr.GetCamera().orthographicSize = 4320;
        // The origin is the table coordinate, so a node lying exactly on it is placed at world
        // zero; CreateMapObjects needs this system to exist already.
        CoordSystem = new LinearCoordinatesSystem(ConfigurationManager.TabCoord);
        Disp3D = new Display3D();
        CreateMapObjects(lRoot, new GameObject("Map").transform);

        foreach (string lName in ConfigurationManager.Modules)
        {
            // Type.GetType with a bare name only searches the calling assembly and the core
            // library, so a name that is not such a type, or not an IModule, is skipped without
            // error.
            Type lType = Type.GetType(lName);
            if (lType != null && typeof(IModule).IsAssignableFrom(lType) && ConfigurationManager.GetModuleActivation(lName, false))
            {
                IModule lModule = (IModule)new GameObject(lName).AddComponent(lType);
                mModules.Add(lModule);
                // Setup gets the style named after the module, which is null if styles.json has
                // none, and runs as a coroutine on this object.
                StartCoroutine(lModule.Setup(Style.GetStyle(lName)));
            }
        }

        // The menu manager is added after the modules have been started, and the home url must
        // name a node in data.json or NavigateTo only logs an error.
        MenuMgr = gameObject.AddComponent<MenuManager>();
        MenuMgr.Init(lRoot, MainCanvas);
        MenuMgr.NavigateTo(ConfigurationManager.HomeUrl);
    }

    public static JSONNode ReadJson(string pFileName)
    {
        // Paths are relative to StreamingAssets; a missing file makes File.ReadAllText throw.
        return JSON.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, pFileName)));
    }

    /// <summary>Un Point, placé par le système de coordonnées, pour chaque noeud qui a des coordonnées Lambert 93.</summary>
    void CreateMapObjects(DataNode pNode, Transform pMap)
    {
        JSONNode lCoords = pNode.ContentNode["lambert93"];
        if (lCoords != null)
        {
            // The Point is named after the node id and parented under Map, which is how tests find
            // it as Map/<id>.
            Point lPoint = new GameObject(pNode.Id).AddComponent<Point>();
            lPoint.GPSCoord = new GPSCoords(lCoords[0].AsFloat, lCoords[1].AsFloat);
            lPoint.transform.SetParent(pMap);
            // GPSToWorld works on arrays, so the single point is wrapped and element 0 is read
            // back.
            lPoint.transform.position = CoordSystem.GPSToWorld(new Vector2[] { lPoint.GPSCoord.ToVector2() })[0];
            pNode.MapObject = lPoint;
        }
        foreach (DataNode lChild in pNode.Children)
        {
            // Recursion visits every descendant depth first, whether or not the parent had
            // coordinates.
            CreateMapObjects(lChild, pMap);
        }
    }
}
