/*
 * Tests the isochrone zones, journeys, coordinate conversion and point-in-shape geometry built on
 * an OpenRouteService-style service. Start optionally runs a local stub server on port 8787,
 * clears the module's static isochrone cache, then waits for six cached isochrone files. A test
 * that starts without the server must therefore find those files already on disk. Until polls
 * frames so that asynchronous requests and coroutines can complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using static ORS.TransportProfile;
using R = ORS.IsochroneRangeType;
using UnityEngine;
using Xunit;

public class RoutesTests
{
    static string cDir = Path.Combine(Application.streamingAssetsPath, "Media/Isochrones");

    /// <summary>
    /// Returns the server handle, or null when pServer is false. Disposing the handle stops the
    /// server, and `using` accepts null.
    /// </summary>
    static IDisposable Start(bool pServer)
    {
        IDisposable lServer = pServer ? OrsServer.Server.Start(8787) : null;
        // isochrones statiques refaites
        typeof(IsochroneModule).GetField("IsoByRangeAndProfile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Player.Start();
        Player.Frames(20);
        // Six files are expected, the isochrones written by the module after start.
        Until(() => Directory.Exists(cDir) && Directory.GetFiles(cDir).Length == 6);
        return lServer;
    }

    /// <summary>
    /// Gives up silently after 500 polls of 10 ms plus one frame each. A timeout then shows up as a
    /// failure in the assertion that follows.
    /// </summary>
    static void Until(Func<bool> pDone)
    {
        for (int i = 0; i < 500 && !pDone(); i++)
        {
            Thread.Sleep(10);
            Player.Frames(1);
        }
    }

    static DataNode Visit(string pId)
    {
        return Player.Find("MainCanvas/Menus/SimpleListMenu/Viewport/Content/VertikeasyBreadcrumb[0]").GetComponent<IMenu<InfosEnum, InfosEnum>>().CurrentData.Find(pId);
    }

    static IsochroneModule Module()
    {
        BaseApplication.GetModule(out IsochroneModule lModule);
        return lModule;
    }

    static string Zone(string pId, R pRange, ORS.TransportProfile pProfile, bool pSpecify)
    {
        return Module().GetStringOfSmallesZoneValue(Visit(pId), pRange, pProfile, pSpecify);
    }

    /// <summary>
    /// Compares squared distances so no square root is needed. Vector2 arguments convert to Vector3
    /// with z = 0.
    /// </summary>
    static void Near(Vector3 pWant, Vector3 pGot, float pMax)
    {
        Vector3 l = pGot - pWant;
        Assert.InRange(l.x * l.x + l.y * l.y + l.z * l.z, 0, pMax * pMax);
    }

    [Fact]
    public void IsochronesCachedAndReadBack()
    {
        if (Directory.Exists(cDir))
        {
            Directory.Delete(cDir, true);
        }
        // The first start, with the server, writes the cache. The second start, without it, can
        // only get zones by reading those files back.
        Start(true).Dispose();
        Start(false);
        Assert.Equal(5000, Module().GetSmallestZoneValue(Visit("jaude"), R.Distance, FootWalking));
        Assert.Equal("A moins de 5km à pied", Zone("jaude", R.Distance, FootWalking, true));
        // When a place lies beyond every zone, the text gives the largest value, and passing false
        // leaves out the transport mode.
        Assert.Equal("A plus de 30km", Zone("puy", R.Distance, FootWalking, false));
    }

    [Fact]
    public void ZoneTextBranches()
    {
        Start(true).Dispose();
        // Distances under a kilometre are shown in metres, and times of an hour or more as hours
        // with two-digit minutes, such as 1h00.
        Assert.Equal("A moins de 500m", Zone("cathedral", R.Distance, FootWalking, false));
        Assert.Equal("A moins de 15min à vélo", Zone("jaude", R.Time, CyclingRegular, true));
        Assert.Equal("A moins de 1h00 en voiture", Zone("puy", R.Time, DrivingCar, true));
        Assert.Equal("A plus de 1h15", Zone("puy", R.Time, FootWalking, false));
        ((Point)Visit("jaude").MapObject).GPSCoord = new GPSCoords(708000, 6519000);
        // Moving the point changes the smallest zone to 2.5 km. The float is concatenated with the
        // current culture, so the expected decimal separator matches the text the module builds.
        Assert.Equal("A moins de " + 2.5f + "km à vélo", Zone("jaude", R.Distance, CyclingRegular, true));
    }

    [Fact]
    public void JourneyRunsToThePlace()
    {
        using (Start(true))
        {
            BaseApplication.GetModule(out JourneyModule lModule);
            string lCache = Path.Combine(cDir, "../journeys/jaude_foot-walking.json");
            List<GameObject> lTracks = new List<GameObject>();
            lModule.StartCoroutine(lModule.GetTrackFromDefaultCenter(Visit("jaude"), FootWalking, lTracks.Add));
            Until(() => lTracks.Count == 1);
            LineRenderer lLine = lTracks[0].GetComponent<LineRenderer>();
            // The track starts at the world origin, the default center, and ends within 1 unit of
            // the place's map object.
            Near(Vector3.zero, lLine.GetPosition(0), 1);
            Near(Visit("jaude").MapObject.transform.position, lLine.GetPosition(lLine.positionCount - 1), 1);
            Assert.True(File.Exists(lCache));
            File.Delete(lCache);
            lModule.StartCoroutine(lModule.GetTrackFromDefaultCenter(Visit("museum"), FootWalking, lTracks.Add));
            // This assertion runs right after StartCoroutine, so the callback must already have
            // been called with null before the coroutine's first yield.
            Assert.Null(lTracks[1]);
        }
    }

    [Fact]
    public void TestORSWritesIsochrones()
    {
        using (Start(true))
        {
            File.Delete("iso.json");
            new GameObject().AddComponent<TestORS>();
            Until(() => File.Exists("iso.json"));
        }
        // TestORS writes iso.json to the working directory. The file is deleted first so that
        // Until waits for a fresh copy.
        Assert.Equal(6, SimpleJSON.JSON.Parse(File.ReadAllText("iso.json"))["features"].Count);
    }

    [Fact]
    public void ConversionBothWays()
    {
        // Longitude 3°, latitude 46.5° is the origin of the Lambert 93 projection, at easting
        // 700000 and northing 6600000. The check allows 1 m of error, and the inverse conversion
        // allows 1e-5 degrees.
        Near(new Vector2(700000, 6600000), Conversion.WGS84ToLambert93(new GPSCoords(3, 46.5f)).ToVector2(), 1);
        Near(new Vector2(706998.88f, 6519364.13f), Conversion.WGS84ToLambert93(new GPSCoords(3.090063f, 45.773853f)).ToVector2(), 1);
        Near(new Vector2(3.090063f, 45.773853f), Conversion.Lambert93ToWGS84(new GPSCoords(706998.88f, 6519364.13f)).ToVector2(), 1e-5f);
    }

    [Fact]
    public void InsideShapeWithHole()
    {
        List<List<Vector3>> lShape = new List<List<Vector3>>();
        // Two triangles in the x-z plane: the outer one has radius 10, and the radius-5 triangle
        // inside it is treated as a hole.
        foreach (float lR in new float[] { 10, 5 })
        {
            lShape.Add(new List<Vector3> { new Vector3(-lR, 0, -lR), new Vector3(lR, 0, -lR), new Vector3(0, 0, lR) });
        }
        // z = -7 lies inside the outer triangle but outside the hole, and y = 9 does not change
        // the result.
        Assert.True(Geometry.InsideShape(new Vector3(0, 9, -7), lShape, false));
        // This point lies inside the hole, so it counts as outside the shape.
        Assert.False(Geometry.InsideShape(new Vector3(0, 0, 1), lShape, false));
        Assert.False(Geometry.InsideShape(new Vector3(0, 0, 11), lShape, false));
    }
}
