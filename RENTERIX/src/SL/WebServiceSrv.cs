/*
 * Fetches catalog data from the configured server and turns the JSON replies into catalog models.
 * GetCatalogData requests the catalog file with HttpClient, sending a token built from the
 * configured user id and password, and blocks until the reply arrives. GetCatalogMetadata fetches
 * a metadata file through WebRequest with no extra headers. Both methods log failures through
 * LogSrv.App and return null instead of throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using TCADCATCOM.SL;
using Newtonsoft.Json;
using TCADCATCOM.DL.Models;

namespace RENTERIX.SL
{
    public class WebServiceSrv : IWebServiceSrv
    {
        public Catalog GetCatalogData()
        {
            string catalogfilename = "Catalog/elleria_family_catalog.json";

            try
            {
                // ServerURI is joined with no separator, so it must end with a slash: a ServerURI
                // of base/ gives base/artifacts/Catalog/elleria_family_catalog.json.
                string strCatalogUri = $"{App.Instance.Configuration.ServerURI}artifacts/{catalogfilename}";

                // UserId is passed as catUid and Password as catName, and version is null.
                Task<string> task = GetCatFromWeb(strCatalogUri, App.Instance.Configuration.UserId, App.Instance.Configuration.Password, null);
                string strRes = string.Empty;

                // The continuation runs only when the download completes, so on failure strRes
                // stays empty.
                Task continuation = task.ContinueWith((t) =>
                {
                    strRes = t.Result;
                }, TaskContinuationOptions.OnlyOnRanToCompletion);

                // A faulted download makes task.Wait throw, which the catch below handles. Waiting
                // on the continuation as well ensures strRes has been assigned before it is read.
                task.Wait();
                continuation.Wait();

                if (string.IsNullOrEmpty(strRes))
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<Catalog>(strRes);

            }
            catch (Exception exp)
            {
                LogSrv.App.ERR($"Error GetServerCatalog().{exp.Message}");
                return null;
            }
        }

        private static async Task<string> GetCatFromWeb(string strUri, string catUid, string catName, string version)
        {
            Uri uri = new Uri(strUri);

            using (HttpClient httpClient = new HttpClient())
            {
                // Adding headers
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                // The token is the Base64 of the UTF-8 text catUid@catName@version. A null version
                // interpolates as empty, so user u and password p give u@p@.
                httpClient.DefaultRequestHeaders.Add("X-Auth-Token", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{catUid}@{catName}@{version}")));

                // HTTP GET
                using (HttpResponseMessage response = await httpClient.GetAsync(uri))
                using (HttpContent content = response.Content)
                {
                    return await content.ReadAsStringAsync();
                }
            }
        }

        public TCADCATCOM.DL.Models.CatalogInfo GetCatalogMetadata()
        {
            string catalogMetafilename = "elleria_family_catalog.meta.json";
            string catalog;

            try
            {
                // Here a slash is inserted between ServerURI and artifacts.
                string strUri = $"{App.Instance.Configuration.ServerURI}/artifacts/{catalogMetafilename}";

                catalog = GetCatFromWebViaStream(strUri);

                return JsonConvert.DeserializeObject<CatalogInfo>(catalog);

            }
            catch (WebException we)
            {
                LogSrv.App.ERR($"Error GetCatalogMetadata().{we.Message}");
                return null;
            }
            catch (Exception exp)
            {
                LogSrv.App.ERR($"Error GetServerCatalog().{exp.Message}");
                return null;
            }
        }

        private static string GetCatFromWebViaStream(string strUri)
        {
            Uri uri = new Uri(strUri);

            WebRequest request = WebRequest.Create(uri);
            request.Method = WebRequestMethods.Http.Get;
            Task<WebResponse> getRes = request.GetResponseAsync();

            try
            {
                // GetResult blocks until the response arrives and rethrows the original exception
                // rather than an AggregateException. That exception is caught below, logged, and
                // turned into a null result.
                var t = getRes.GetAwaiter();

                var respStr = t.GetResult().GetResponseStream();
                StreamReader sr = new StreamReader(respStr);
                return sr.ReadToEnd();
            }
            catch (Exception exp)
            {
                LogSrv.App.ERR(exp.Message);
                return null;
            }
        }
    }
}
