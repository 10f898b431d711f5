/*
 * Displays a large map image, split into 2048-pixel tiles, as a zoomable UI grid. Atlas scans a
 * folder named after the map file for tiles named by their pixel offsets and derives the grid size
 * from them. It caches one Atlas per file name and loads each tile texture lazily on first
 * request. GridCreator reads the atlas bounds, sizes its RectTransform and the pinch zoom limits,
 * then creates one RawImage child per cell. MapViewer builds the popup, starts GridCreator.Init,
 * animates itself open to screen size, optionally recentres the content, and waits for
 * GridCreator.load before removing the loading image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.IO;
using System.Timers;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;


public class Atlas
{
    #region Tools
    /// <summary>
    /// Cache of atlases keyed by the file name as passed in. GetAtlas creates it lazily, and
    /// loadAtlas depends on it already existing.
    /// </summary>
    private static Dictionary<string, Atlas> fileToAtlas;

    /// <summary>
    /// Tile size in pixels. File names store pixel offsets that are multiples of it, and grid
    /// indices are those offsets divided by it.
    /// </summary>
    private static int width = 2048;
    private static int height = 2048;

    public string directory;
    /// <summary>
    /// Total number of tiles in the grid. Together with rowMax (tiles per row), it gives the row
    /// count Cells/rowMax.
    /// </summary>
    public int Cells;
    public int rowMax;
    /// <summary>
    /// Loaded textures, indexed by rowMax*y + x + 1 for column x and row y; the array holds Cells+1
    /// slots. In a 2x2 grid, tile (x=1, y=1) sits at 2*1+1+1=4 in an array of length 5.
    /// </summary>
    private Texture2D[] m_storedObjects;
	public Rect m_bounds;
    #endregion

    #region Constructor
	private Atlas(int maxSize, int rowsize, Rect bounds, string Dir) {
        directory = Dir;
        Cells = maxSize;
        rowMax = rowsize;
		m_bounds = bounds;
        m_storedObjects = new Texture2D[maxSize + 1];
    }

    /// <summary>
    /// Loads the tile at column x, row y from disk, trying .dds, then .jpg, then .png. The name is
    /// "&lt;y offset&gt;_&lt;x offset&gt;", so x=1, y=0 gives "0_2048". When no file exists it
    /// returns null and leaves the slot empty, so a later call tries again.
    /// </summary>
    private Texture2D Add(int x, int y)
    {
        int x_pos = x * width;
        int y_pos = y * height;

        string path_dds = Path.Combine(directory, y_pos + "_" + x_pos + ".dds");

        if (File.Exists(path_dds))
        {
            // DDS data is uploaded raw, in its stored format and size, without mipmaps.
            DDSInfoAndData info = DDSHandler.ReadDDSInfoAndDataFromFile(path_dds);
            Texture2D tex = new Texture2D(info.width, info.height, info.format, false);
            tex.LoadRawTextureData(info.imageDataBytes);
            tex.name = Path.GetFileNameWithoutExtension(path_dds);
			tex.Apply();
            m_storedObjects[(rowMax * y) + x + 1] = tex;

            return m_storedObjects[(rowMax * y) + x + 1];
        }
        else
        {
            string path_jpg = Path.Combine(directory, y_pos + "_" + x_pos + ".jpg");
            if (!File.Exists(path_jpg))
            {
                string path_png = Path.Combine(directory, y_pos + "_" + x_pos + ".png");
                if (!File.Exists(path_png))
                {
                    return null;
                }
                path_jpg = path_png;
            }

            Texture2D tex = TexturesUtils.TextureFromFile(path_jpg, FilterMode.Bilinear, TextureWrapMode.Clamp);

            tex.name = Path.GetFileNameWithoutExtension(path_jpg);
			m_storedObjects[(rowMax * y) + x + 1] = tex;

            return m_storedObjects[(rowMax * y) + x + 1];
        }
    }

    /// <summary>
    /// Arguments are row first, then column. Returns the cached texture or loads it through Add;
    /// returns null when the indices fall outside the checked range.
    /// </summary>
    public Texture2D GetTile(int y,int x)
    {
        if (x <= rowMax && x >= 0 && y <= (Cells/rowMax) && y >= 0)
        {
            if (m_storedObjects[rowMax * y + x + 1] != null)
            {
                return m_storedObjects[rowMax * y + x + 1];
            }
            else {
                return Add(x, y);
            }
        }
        else
            return null;
    }
    #endregion

    /// <summary>
    /// Compares inCurrent's right and bottom edges against current's width and height, which is
    /// valid here because the atlas bounds start at the origin.
    /// </summary>
    private bool rectContains(Rect current, Rect inCurrent)
    {
        if(current.x<=inCurrent.x && current.y <= inCurrent.y 
            && current.width >= (inCurrent.x + inCurrent.width) && current.height >= (inCurrent.y + inCurrent.height))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns every tile overlapping a pixel area as a [row, column] array, loading any missing
    /// ones. Returns null when the area is not inside the atlas bounds.
    /// </summary>
    public Texture2D[,] RetrieveObjectsInArea(Rect area)
    {

        if (rectContains(m_bounds, area))
        {
            // Counts the tile columns touched: the tile index of the last pixel column minus that
            // of the first, plus one. For x=1000 and width=3000, 3999/2048=1 and 1000/2048=0,
            // giving 2 columns.
            int x_step = (int)(area.x + area.width - 1) / width - (int)area.x / width + 1;
            int y_step = (int)(area.y + area.height - 1) / height - (int)area.y / height + 1;

            Texture2D[,] Objs = new Texture2D[y_step, x_step];

            for (int i = 0; i < x_step; i++)
            {
                for (int j = 0; j < y_step; j++)
                {
                    int x = (int)area.x / width + i;
                    int y = (int)area.y / height + j;

                    if (m_storedObjects[rowMax * y + x + 1] != null)
                    {
                        Objs[j, i] = m_storedObjects[rowMax * y + x + 1];
                    }
                    else {
                        Objs[j, i] = Add(x, y);
                    }



                }
            }                        
            return Objs;
        }
        return null;
    }


    /// <summary>
    /// Builds an atlas from the folder named after the file (same directory, extension removed) and
    /// adds it to the cache. Dictionary.Add would throw on a repeated name, which GetAtlas avoids
    /// by checking the cache first.
    /// </summary>
    private static Atlas loadAtlas(string FileName)
    {
        string Dir = Path.GetDirectoryName(FileName);
        Dir = Path.Combine(Dir, Path.GetFileNameWithoutExtension(FileName));

        int x_max = 0;
        int y_max = 0;

        // In a name such as "2048_4096", "_(\d+)" matches the digits after the first underscore
        // (the x offset), and "(\d+)_" matches the digits before it (the y offset).
        string PatternX = @"_(\d+)";
        string PatternY = @"(\d+)_";
        Regex RegX = new Regex(PatternX);
        Regex RegY = new Regex(PatternY);

        DirectoryInfo info = new DirectoryInfo(Dir);
        // Only one format is scanned: .dds, otherwise .png, otherwise .jpg. The first format found
        // is the only one that sets the grid size.
        FileInfo[] files = info.GetFiles("*.dds");
        if (files.Length == 0)
        {
            files = info.GetFiles("*.png");
            if (files.Length == 0)
            {
                files = info.GetFiles("*.jpg");


                if (files.Length == 0)
                {
                    Debug.LogError("can't read files");
                    return null;
                }
            }
        }

        foreach (FileInfo file in files)
        {

            int x_temp = int.Parse(RegX.Match(file.Name).Value.Replace("_", string.Empty));
            int y_temp = int.Parse(RegY.Match(file.Name).Value.Replace("_", string.Empty));

            if (x_temp > x_max)
            {
                x_max = x_temp;
            }
            if (y_temp > y_max)
            {
                y_max = y_temp;
            }
        }

        // Bounds extend one tile past the largest offsets. Files up to "2048_4096" give x_max 4096
        // and y_max 2048, so bounds are 6144x4096, with 3 columns, 2 rows and Cells 6.
        Vector2 bounds = new Vector2(x_max + width, y_max + height);

        x_max /= width;

        fileToAtlas.Add(FileName, new Atlas((x_max + 1) * (y_max / height + 1), x_max + 1, new Rect(Vector2.zero, bounds), Dir));


        return fileToAtlas[FileName];

    }

    /// <summary>
    /// Returns the cached atlas for this name if there is one. Otherwise it loads one, but only
    /// when the derived folder exists and contains at least one file; in every other case it
    /// returns null.
    /// </summary>
    public static Atlas GetAtlas(string FileName)
    {
        if (fileToAtlas == null)
        {
            fileToAtlas = new Dictionary<string, Atlas>();
        }

        if (fileToAtlas.ContainsKey(FileName))
        {
            return fileToAtlas[FileName];
        }
        else
        {
            string Dir = Path.GetDirectoryName(FileName);
            Dir = Path.Combine(Dir, Path.GetFileNameWithoutExtension(FileName));

            if (Directory.Exists(Dir) && Directory.GetFiles(Dir).Length != 0)
            {
                return loadAtlas(FileName);
            }

            return null;
        }

    }
}


/// <summary>
/// Lays out the atlas tiles as a grid of RawImage children that fill this object's RectTransform.
/// </summary>
public class GridCreator : MonoBehaviour
{
    #region Members
    /// <summary>
    /// Set to true when Init finishes, including when no atlas is found, so that MapViewer's wait
    /// loop can end.
    /// </summary>
    public bool load;

    private Atlas atlas;
    private Rect Canvas;

    private int rowCount;
    private int colCount;

    private List<GameObject> activeTiles = new List<GameObject>();
    private Dictionary<string, GameObject> allTiles = new Dictionary<string, GameObject>();

    /// <summary>
    /// Has to equal the Atlas tile size so that the cell count matches the tile count.
    /// </summary>
    private int chunksize = 2048;
    #endregion

    #region Methods
    public IEnumerator Init(string filename, PinchableScrollRect PinchRect)
    {
        Atlas atlasInfo = Atlas.GetAtlas(filename);
        if (atlasInfo == null)
        {
            load = true;
            yield break;
        }
        yield return null;

        atlas = atlasInfo;

        Rect bounds = atlas.m_bounds;
        Canvas = BaseApplication.GetInstance().MainCanvas.pixelRect;

        RectTransform rectTransform = GetComponent<RectTransform>();

        rectTransform.sizeDelta = new Vector2(bounds.width, bounds.height);
        rectTransform.anchoredPosition = new Vector2(0, -bounds.height);

        // rowCount is the number of tiles across and colCount the number down, each rounded up. A
        // width of 6144 gives 6143/2048=2, plus 1 = 3.
        rowCount = ((int)bounds.width - 1) / chunksize;
        colCount = ((int)bounds.height - 1) / chunksize;
        rowCount += 1;
        colCount += 1;


        // Zoom limits scale with the number of tiles across. With 3 tiles, min is 0.03, max is 0.3
        // and initial is 0.15.
        float zoomMin = ((rowCount) * 10f / 100f) / 10f;
        float zoomMax = ((rowCount) * 10) / 100f;
        float Initial = ((rowCount) * 10) / 100f / 2f;

        PinchRect.setinitialZoom(zoomMin, zoomMax, Initial);


        for (int y = 0; y < colCount; y++)
        {
            for (int x = 0; x < rowCount; x++)
            {
                // Starts one coroutine per cell, with a frame between starts, which spreads tile
                // creation and texture loading over several frames.
                StartCoroutine(AddObject(y, x));
                yield return null;
            }
        }
        yield return null;
        load = true;
    }

    private IEnumerator AddObject(int y, int x)
    {
        GameObject temp = new GameObject(y + "_" + x);
        temp.transform.SetParent(transform);

        RectTransform tempRect = temp.AddComponent<RectTransform>();

        tempRect.sizeDelta = Vector2.one;
        tempRect.transform.localScale = Vector2.one;
        tempRect.anchoredPosition = Vector2.zero;

        // Anchors are fractions of the parent, so the cells fill it, with row 0 at the top. In a
        // 3x2 grid, cell x=1, y=0 spans 1/3 to 2/3 horizontally and 0.5 to 1 vertically.
        tempRect.anchorMin = new Vector2((float)x / rowCount, 1 - (float)(y + 1) / colCount);
        tempRect.anchorMax = new Vector2((float)(x + 1) / rowCount, 1 - (float)y / colCount);

        yield return null;

        RawImage rawImage = temp.AddComponent<RawImage>();

        Texture2D Tile = atlas.GetTile(y, x);

        // DXT1 tiles get a negative uv height, which flips them vertically compared with the other
        // tiles.
        if (Tile != null && Tile.format == TextureFormat.DXT1)
        {
            rawImage.uvRect = new Rect(Vector2.zero, new Vector2(1, -1));
        }
        else
        {
            rawImage.uvRect = new Rect(Vector2.zero, new Vector2(1, 1));
        }

        rawImage.texture = Tile;

        // Keyed by the cell name "y_x".
        allTiles.Add(temp.name, temp);
        yield return null;
    }
    #endregion
}

/// <summary>
/// Composant des vue agrandie de la carte
/// </summary>
public class MapViewer : MonoBehaviour
{
    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    public bool IsPopup { get { return true; } }

    private const float openDuration = 0.3f;

    private GridCreator grid;
    private PinchableScrollRect PinchRect;
    private GameObject content;
    private Style _Style;

    //selon le mode d'affichage, on affiche une texture
    private Texture2D m_Texture;
    /// <summary>
    /// Taken from the screen size when the component is created; the open animation grows toward
    /// this size.
    /// </summary>
    private Vector2 size = new Vector2(Screen.width, Screen.height);

    /// <summary>
    /// Méthode d'initialisation du composant.
    /// </summary>
    /// <param name="pDesc">La description de l'objet à afficher</param>
    /// <param name="pParent">L'objet Unity qui sera le parent du composant</param>
    /// <param name="pStyle">Le style d'affichage</param>
    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        // Parented to the main canvas rather than to pParent, with zero offsets so it fills the
        // canvas anchors.
        RectTr = GetComponent<RectTransform>();
        RectTr.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        RectTr.offsetMax = RectTr.offsetMin = Vector3.zero;
        CurrentData = pDesc;
        _Style = pStyle;

        #region Design Parameters
        RectTransform LogoTr = transform.Find("Logo").GetComponent<RectTransform>();
        // The padding vector is read as x left, y top, z right, w bottom. offsetMin gets (left,
        // bottom) and offsetMax gets (-right, -top).
        Vector4 lPad = pStyle.GetVec4(PDFModuleStyle.MapButtonPadding);
        LogoTr.offsetMin = new Vector2(lPad.x, lPad.w);
        LogoTr.offsetMax = new Vector2(-lPad.z, -lPad.y);
        if (_Style.InfoExistAndNotNullOrEmpty(PDFModuleStyle.MapLogo))
        {
            LogoTr.GetComponentInChildren<Image>().sprite = _Style.GetSprite(PDFModuleStyle.MapLogo);
        }
        else
        {
            LogoTr.gameObject.SetActive(false);
        }

        RectTransform QRTr = transform.Find("QRCode").GetComponent<RectTransform>();
        lPad = pStyle.GetVec4(PDFModuleStyle.MapQRPadding);
        QRTr.offsetMin = new Vector2(lPad.x, lPad.w);
        QRTr.offsetMax = new Vector2(-lPad.z, -lPad.y);
        if (_Style.InfoExistAndNotNullOrEmpty(PDFModuleStyle.MapQR))
        {
            QRTr.GetComponentInChildren<Image>().sprite = _Style.GetSprite(PDFModuleStyle.MapQR);
        }
        else
        {
            QRTr.gameObject.SetActive(false);
        }

        RectTransform closeButtonTr = transform.Find("CloseButton").GetComponent<RectTransform>();
        closeButtonTr.GetComponentInChildren<Image>().sprite = _Style.GetSprite(PDFModuleStyle.CloseMapIcon);
        // Clicking close destroys the whole viewer, and with it the grid it contains.
        closeButtonTr.GetComponent<Button>().onClick.AddListener(() => Destroy(gameObject));
        lPad = pStyle.GetVec4(PDFModuleStyle.CloseMapPadding);
        closeButtonTr.offsetMin = new Vector2(lPad.x, lPad.w);
        closeButtonTr.offsetMax = new Vector2(-lPad.z, -lPad.y);
        #endregion

        // Starts collapsed to zero size; OnOpen then animates it up to full size.
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
    }

    /// <summary>
    /// Méthode d'initialisation du composant pour les vue en mode normal.
    /// </summary>
    /// <param name="pDesc">La description de l'objet à afficher</param>
    /// <param name="pParent">L'objet Unity qui sera le parent du composant</param>
    /// <param name="pStyle">Le style d'affichage</param>
    /// <param name="fileName">Le chemin vers la texture à afficher</param>
    public void Init(DataNode pDesc, Transform pParent, string fileName, Style pStyle)
    {
        Init(pDesc, pParent, pStyle);

        // The atlas folder is derived from the path resolved by the media manager, not from the
        // name passed in.
        fileName = MediaManager.GetInstance().GetFile(fileName);
        PinchRect = GetComponentInChildren<PinchableScrollRect>();
        content = transform.Find("Viewer/Content").gameObject;
        grid = content.AddComponent<GridCreator>();
        // OnOpen polls grid.load, so this overload has to run before OnOpen; otherwise grid is
        // still null.
        StartCoroutine(grid.Init(fileName, PinchRect));       
    }

    /// <summary>
    /// Coroutine permettant l'agrandissement du composant jusque sa taille maximum avec une courbe d'animation
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnOpen()
    {
        float lStartTime = Time.time;
        float lTime = 0;
        while (lTime < 1)
        {
            // Normalised time runs from 0 to 1 over 0.3 s, and Hermite eases the size. lTime can
            // pass 1 on the last frame, so the size is set exactly afterwards.
            lTime = (Time.time - lStartTime) / openDuration;
            RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathfx.Hermite(0, size.x, lTime));
            RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathfx.Hermite(0, size.y, lTime));
            yield return null;
        }
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
        RectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);

        //Si des coordonnées de centrage de la carte sont renseignées, on les utilisent pour y déplacer la carte
        if (_Style.InfoExist(PDFModuleStyle.MapCoords.Value))
        {
            Vector2 Coords = _Style.GetVec3(PDFModuleStyle.MapCoords);
            RectTransform contRTr = content.GetComponent<RectTransform>();
            // The style coordinates are measured from the top. Y is flipped against the content
            // height, then scaled by the content zoom, so that this point is brought to the
            // origin.
            Coords = new Vector2(Coords.x, contRTr.sizeDelta.y - Coords.y);
            float rate = PinchRect.decelerationRate;
            // Setting deceleration to zero stops scroll inertia from moving the content while it
            // is repositioned. The saved rate is restored after the waits.
            PinchRect.decelerationRate = 0;
            yield return new WaitForSeconds(0.1f);
            contRTr.localPosition = -Coords * contRTr.localScale.x;
            yield return new WaitForSeconds(0.2f);
            PinchRect.decelerationRate = rate;
        }

        // Waits one frame at a time until the grid reports it has loaded, then removes the loading
        // indicator.
        while (true)
        {
            if (!grid.load)
            {
                yield return null;
                continue;
            }
            break;
        }

        Destroy(transform.Find("Viewer/LoadingImg").gameObject);
    }

    /// <summary>
    /// Coroutine de fermeture du composant
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnClose()
    {
        Destroy(gameObject);
        yield return null;
    }
}
