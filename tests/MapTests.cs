/*
 * Tests the map viewer, which builds a tiled, zoomable view from a media folder named after a .pdf
 * file, along with the tile atlas and DDS reader underneath it. Helpers create tile images and
 * minimal DDS files in the media folder. Open then spawns a viewer and runs enough frames for its
 * coroutine to finish loading. Each test starts the player first, so MediaManager has a media
 * folder before files are written into it.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    const string cViewer = "MainCanvas/MapViewer";

    static string Media(string pName) => Path.Combine(MediaManager.GetInstance().MediaFolder, pName);

    /// <summary>
    /// Writes tiles i = pFirst..5 as a grid of two rows by three columns, each named
    /// (i/3*2048)_(i%3*2048). For example, i = 5 gives 2048_4096. Passing pFirst = 1 leaves out
    /// 0_0, making a grid with a hole.
    /// </summary>
    static void Tiles(string pFolder, int pFirst)
    {
        Directory.CreateDirectory(Media(pFolder));
        for (int i = pFirst; i < 6; i++)
        {
            File.Copy(Media("icon.png"), Media(pFolder + "/" + i / 3 * 2048 + "_" + i % 3 * 2048 + ".png"), true);
        }
    }

    /// <summary>
    /// Builds a 144-byte DDS file: a 128-byte header followed by 16 bytes of data. Height 4 sits at
    /// offset 12, width 8 at offset 16, and the four-character code at offset 84. The first data
    /// byte is 7, so a reader that finds the data at the wrong offset fails the check.
    /// </summary>
    static string Dds(string pFile, string pFourCC)
    {
        byte[] lBytes = new byte[144];
        lBytes[12] = 4;
        lBytes[16] = 8;
        Encoding.ASCII.GetBytes(pFourCC).CopyTo(lBytes, 84);
        lBytes[128] = 7;
        File.WriteAllBytes(pFile, lBytes);
        return pFile;
    }

    static Transform Open(string pFile)
    {
        MapViewer lViewer = GameObject.Instantiate(Resources.Load<GameObject>("MapViewer")).GetComponent<MapViewer>();
        lViewer.Init(null, null, pFile, Style.GetStyle("PDFModule"));
        // The 40 frames give the OnOpen coroutine time to load every tile before the caller
        // inspects the hierarchy.
        BaseApplication.GetInstance().StartCoroutine(lViewer.OnOpen());
        Player.Frames(40);
        return lViewer.transform;
    }

    [Fact]
    public void MapViewerShowsTheTilesAndCloses()
    {
        Player.Start();
        Player.Frames(1);
        Tiles("plan", 0);
        Open("plan.pdf");

        Assert.Contains(cViewer + " size=1920x1080", Player.Dump());
        Transform lContent = Player.Find(cViewer + "/Viewer/Content").transform;
        Assert.Equal(6, lContent.childCount);
        RawImage lTile = lContent.Find("1_2").GetComponent<RawImage>();
        Assert.Equal("2048_4096", lTile.texture.name);
        // The tile rect is one pixel larger than the 2048 texture on each axis.
        Assert.Equal(new Vector2(2049, 2049), lTile.rectTransform.rect.size);
        PinchableScrollRect lPinch = lContent.parent.GetComponent<PinchableScrollRect>();
        Assert.Equal(0.03, lPinch.MinZoom, 3);
        Assert.Equal(0.3, lPinch.MaxZoom, 3);
        Assert.Equal(0.15, lContent.localScale.x, 3);
        // The loading image is removed once the tiles are in place.
        Assert.Null(Player.Find(cViewer + "/Viewer/LoadingImg"));
        Assert.Equal("icon", Player.Find(cViewer + "/Logo").GetComponent<Image>().sprite.name);
        Assert.Null(Player.Find(cViewer + "/QRCode"));

        Assert.True(Player.Click(cViewer + "/CloseButton"));
        Assert.Null(Player.Find(cViewer));
    }

    [Fact]
    public void Dxt1TileIsFlippedAndNoFolderIsEmpty()
    {
        Player.Start();
        Player.Frames(1);
        Directory.CreateDirectory(Media("relief"));
        Dds(Media("relief/0_0.dds"), "DXT1");
        RawImage lTile = Open("relief.pdf").Find("Viewer/Content/0_0").GetComponent<RawImage>();
        Assert.Equal(TextureFormat.DXT1, lTile.texture.format);
        // A height of -1 in uvRect draws the DXT1 texture upside down.
        Assert.Equal(new Rect(0, 0, 1, -1), lTile.uvRect);

        // A .pdf with no matching folder still finishes opening and removes the loading image, but
        // leaves Content with no tiles.
        Transform lViewer = Open("nowhere.pdf");
        Assert.Equal(0, lViewer.Find("Viewer/Content").childCount);
        Assert.Null(lViewer.Find("Viewer/LoadingImg"));
    }

    [Fact]
    public void AtlasReadsTileNamesAndLoadsEachTileOnce()
    {
        Player.Start();
        Player.Frames(1);
        Tiles("plan", 0);
        Atlas lAtlas = Atlas.GetAtlas(Media("plan.pdf"));

        // Bounds come from the tile names: three columns of 2048 give width 6144, and two rows
        // give height 4096.
        Assert.Equal(new Rect(0, 0, 6144, 4096), lAtlas.m_bounds);
        Assert.Equal(3, lAtlas.rowMax);
        Texture2D lTile = lAtlas.GetTile(1, 2);
        Assert.Equal("2048_4096", lTile.name);
        // A second request returns the same Texture2D, so each tile is loaded only once.
        Assert.Same(lTile, lAtlas.GetTile(1, 2));
        // The area x 2048..6144, y 0..4096 covers columns 1–2 of rows 0–1, which gives a 2×2
        // array.
        Texture2D[,] lArea = lAtlas.RetrieveObjectsInArea(new Rect(2048, 0, 4096, 4096));
        Assert.Equal("0_2048", lArea[0, 0].name);
        Assert.Same(lTile, lArea[1, 1]);
        Assert.Equal(4, lArea.Length);
        // This area reaches x = 8192, past the 6144 width, and the whole result is null.
        Assert.Null(lAtlas.RetrieveObjectsInArea(new Rect(4096, 0, 4096, 2048)));

        Tiles("holed", 1);
        Assert.Equal("2048_4096", Atlas.GetAtlas(Media("holed.pdf")).GetTile(1, 2).name);
    }

    [Fact]
    public void DdsHandlerReadsADxt5Header()
    {
        Player.Start();
        Player.Frames(1);
        DDSInfoAndData lInfo = DDSHandler.ReadDDSInfoAndDataFromFile(Dds(Media("t.dds"), "DXT5"));

        Assert.Equal((8, 4, TextureFormat.DXT5, 16, (byte)7), (lInfo.width, lInfo.height, lInfo.format, lInfo.imageDataBytes.Length, lInfo.imageDataBytes[0]));
    }
}
