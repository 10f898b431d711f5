/*
 * Base of the ORS requests. Ask fills mAnswer from the cache file at mPath when that file exists.
 * Otherwise it POSTs the body to OrsUrl plus the service, with OrsKey as the Authorization header,
 * and writes a successful response to that file. Subclasses yield on Ask and then read mAnswer.
 * ToJson and ToLambert93 convert point lists to and from JSON.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;

namespace ORS
{
    /// <summary>
    /// Une requête au service openrouteservice : la réponse est lue dans son fichier de cache s'il existe,
    /// sinon elle est demandée à l'adresse de la configuration puis écrite dans ce fichier.
    /// </summary>
    public abstract class OrsRequest
    {
        /// <summary>
        /// A single HttpClient serves every request.
        /// </summary>
        static readonly HttpClient mClient = new HttpClient();
        readonly string mPath;
        protected JSONNode mAnswer;

        protected OrsRequest(string pPath)
        {
            mPath = pPath;
        }

        protected IEnumerator Ask(string pService, string pBody)
        {
            string lText = "{}";
            // Any existing file is used whatever the service or body, so each distinct request
            // needs its own cache path.
            if (File.Exists(mPath))
            {
                lText = File.ReadAllText(mPath);
            }
            else
            {
                HttpRequestMessage lRequest = new HttpRequestMessage(HttpMethod.Post, ConfigurationManager.OrsUrl + pService);
                lRequest.Headers.TryAddWithoutValidation("Authorization", ConfigurationManager.OrsKey);
                lRequest.Content = new StringContent(pBody, Encoding.UTF8, "application/json");
                Task<HttpResponseMessage> lTask = mClient.SendAsync(lRequest);
                // The task is polled once per frame, so the coroutine waits without blocking the
                // main thread.
                while (!lTask.IsCompleted)
                {
                    yield return null;
                }
                // On failure the text stays "{}" and nothing is written, so the next Ask with this
                // path asks the service again.
                if (lTask.IsCompletedSuccessfully && lTask.Result.IsSuccessStatusCode)
                {
                    lText = lTask.Result.Content.ReadAsStringAsync().Result;
                    File.WriteAllText(mPath, lText);
                }
                else
                {
                    Debug.LogError("ORS " + pService + " : " + (lTask.IsCompletedSuccessfully ? lTask.Result.StatusCode.ToString() : lTask.Exception?.InnerException.Message));
                }
            }
            mAnswer = JSON.Parse(lText);
        }

        /// <summary>[[lon,lat],...]</summary>
        protected static string ToJson(List<Vector2> pPoints)
        {
            // Invariant culture keeps the decimal point as a dot whatever the machine's locale:
            // (2.35, 48.85) gives [[2.35,48.85]].
            return "[" + string.Join(",", pPoints.Select(pPoint => string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", pPoint.x, pPoint.y))) + "]";
        }

        /// <summary>Des points [lon,lat] WGS84 en Lambert 93.</summary>
        protected static List<Vector2> ToLambert93(JSONNode pPoints)
        {
            List<Vector2> lPoints = new List<Vector2>();
            for (int i = 0; i < pPoints.Count; i++)
            {
                // Each point is read as [longitude, latitude], the order of GeoJSON and of ToJson.
                lPoints.Add(Conversion.WGS84ToLambert93(new GPSCoords(pPoints[i][0].AsFloat, pPoints[i][1].AsFloat)).ToVector2());
            }
            return lPoints;
        }
    }
}
