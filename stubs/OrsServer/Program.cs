// Stands in for the openrouteservice web service (ORS): on http://127.0.0.1:PORT/, isochrones are circles
// and directions are lines through the given points, both computed from the request.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace OrsServer
{
    public static class Server
    {
        const double cEarthRadius = 6371000;

        public static void Main(string[] pArgs)
        {
            Start(int.Parse(pArgs[0]));
            Console.WriteLine("openrouteservice stand-in on http://127.0.0.1:" + pArgs[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int pPort)
        {
            HttpListener lListener = new HttpListener();
            lListener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
            lListener.Start();
            new Thread(() => Serve(lListener)) { IsBackground = true }.Start();
            return lListener;
        }

        static void Serve(HttpListener pListener)
        {
            while (pListener.IsListening)
            {
                try
                {
                    HttpListenerContext lContext = pListener.GetContext();
                    // v2/isochrones/{profile} ou v2/directions/{profile}/geojson
                    string[] lPath = lContext.Request.Url.AbsolutePath.Trim('/').Split('/');
                    JsonNode lRequest = JsonNode.Parse(new StreamReader(lContext.Request.InputStream).ReadToEnd());
                    // vitesse du profil en m/s : 50, 15 ou 5 km/h
                    double lSpeed = (lPath[2] == "driving-car" ? 50 : lPath[2] == "cycling-regular" ? 15 : 5) / 3.6;
                    // Any path that is not isochrones is answered as directions, unlike the real
                    // service, which rejects unknown endpoints.
                    JsonArray lFeatures = lPath[1] == "isochrones" ? Isochrones(lRequest, lSpeed) : Directions(lRequest, lSpeed);
                    byte[] lBytes = Encoding.UTF8.GetBytes(new JsonObject { ["type"] = "FeatureCollection", ["features"] = lFeatures }.ToJsonString());
                    lContext.Response.ContentType = "application/json";
                    lContext.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
                    lContext.Response.Close();
                }
                catch (Exception lException)
                {
                    // A failed request is only logged, and no response is written or closed,
                    // unlike the real service, which replies with an error status.
                    Console.Error.WriteLine(lException.Message);
                }
            }
        }

        // Un polygone par point et par valeur : un cercle de rayon la distance, ou le temps fois la vitesse.
        static JsonArray Isochrones(JsonNode pRequest, double pSpeed)
        {
            JsonArray lFeatures = new JsonArray();
            foreach (JsonNode lLocation in pRequest["locations"].AsArray())
            {
                foreach (JsonNode lValue in pRequest["range"].AsArray())
                {
                    double lRadius = (double)lValue * ((string)pRequest["range_type"] == "time" ? pSpeed : 1);
                    JsonArray lRing = new JsonArray();
                    for (int i = 0; i <= 64; i++)
                    {
                        lRing.Add(Offset(lLocation, lRadius * Math.Sin(i * Math.PI / 32), lRadius * Math.Cos(i * Math.PI / 32)));
                    }
                    lFeatures.Add(Feature("Polygon", new JsonArray(lRing), new JsonObject { ["value"] = (double)lValue }));
                }
            }
            return lFeatures;
        }

        // Une ligne par les points donnés, quatre points ajoutés sur chaque tronçon.
        static JsonArray Directions(JsonNode pRequest, double pSpeed)
        {
            JsonArray lPoints = pRequest["coordinates"].AsArray();
            JsonArray lLine = new JsonArray(lPoints[0].DeepClone());
            double lDistance = 0;
            for (int i = 1; i < lPoints.Count; i++)
            {
                double lEast = ((double)lPoints[i][0] - (double)lPoints[i - 1][0]) * Math.PI / 180 * cEarthRadius * Math.Cos((double)lPoints[i][1] * Math.PI / 180);
                double lNorth = ((double)lPoints[i][1] - (double)lPoints[i - 1][1]) * Math.PI / 180 * cEarthRadius;
                lDistance += Math.Sqrt(lEast * lEast + lNorth * lNorth);
                for (int j = 1; j < 5; j++)
                {
                    lLine.Add(Offset(lPoints[i - 1], lEast * j / 5, lNorth * j / 5));
                }
                lLine.Add(lPoints[i].DeepClone());
            }
            JsonObject lSummary = new JsonObject { ["distance"] = lDistance, ["duration"] = lDistance / pSpeed };
            return new JsonArray(Feature("LineString", lLine, new JsonObject { ["summary"] = lSummary }));
        }

        // Le point [lon, lat] décalé de tant de mètres vers l'est et le nord.
        static JsonArray Offset(JsonNode pPoint, double pEast, double pNorth)
        {
            double lLatitude = (double)pPoint[1];
            return new JsonArray(JsonValue.Create((double)pPoint[0] + pEast / (cEarthRadius * Math.Cos(lLatitude * Math.PI / 180)) * 180 / Math.PI), JsonValue.Create(lLatitude + pNorth / cEarthRadius * 180 / Math.PI));
        }

        static JsonObject Feature(string pType, JsonArray pCoordinates, JsonObject pProperties)
        {
            return new JsonObject { ["type"] = "Feature", ["properties"] = pProperties, ["geometry"] = new JsonObject { ["type"] = pType, ["coordinates"] = pCoordinates } };
        }
    }
}
