/*
 * Client for a message server reached over HTTP: it fetches messages, reports message views and
 * client actions, and checks that the server answers. A single lazily created instance owns one
 * HttpClient, whose base address is fixed at creation. Each HTTP request method builds a path
 * under that address and catches its own failures, returning null, false, an empty list or
 * nothing. Server DTOs become MessageToUserM models through AutoMapper. GetPublicMessagesAsync
 * pulls the client and status from AppDataSrv to send with the request. A first-run check based on
 * a marker file in the Common folder is also kept here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using EVREDOR.COM.BL;
using EVREDOR.COM.Extensions;
using EVREDOR.COM.PL.Models;

namespace EVREDOR.COM.PL.Services
{
    public class Msg2UserSrv : IMsg2UserSrv
    {
        #region "Constructor"
        private Msg2UserSrv() { this.InitWebClient(); }
        #endregion

        #region "Fields"
        private HttpClient _WebClient;
        private static volatile Msg2UserSrv instance;
        private static object syncRoot = new Object();
        #endregion

        #region "Properties"

        /// <summary>
        /// Address of the message server; the client is built with it when Instance is first used.
        /// </summary>
        public static string ServerAddress { get; set; } = "https://messages.example/";

        public static Msg2UserSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new Msg2UserSrv();
                    }
                }
                return instance;
            }
        }
        #endregion

        #region "Methodes"

        /// <summary>
        /// ServicePointManager.SecurityProtocol is process-wide, so this also sets the protocols
        /// other connections in the process may use. The five-second timeout makes each request
        /// method give up and fall into its catch.
        /// </summary>
        private void InitWebClient()
        {
            _WebClient = new HttpClient();
            System.Net.ServicePointManager.SecurityProtocol = 
                System.Net.SecurityProtocolType.Tls 
                | System.Net.SecurityProtocolType.Tls11 
                | System.Net.SecurityProtocolType.Tls12;
            _WebClient.BaseAddress = new Uri(ServerAddress);
            _WebClient.DefaultRequestHeaders.Accept.Clear();
            _WebClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            _WebClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            _WebClient.Timeout = TimeSpan.FromSeconds(5);
        }

        public async Task<MessageToUser> GetMessage(string appUserId, string msgId)
        {
            try
            {
                // The path starts with a slash, so it replaces any path part of BaseAddress and
                // sits at the host root. A non-success status throws from EnsureSuccessStatusCode
                // and, like a timeout or a bad body, ends in a null result.
                string requestMsg = string.Format("/api/message/appUserId=" + appUserId + "&msgId=" + msgId);

                HttpResponseMessage response = await this._WebClient.GetAsync(requestMsg);
                response.EnsureSuccessStatusCode();    // Throw in not success
                MessageToUser msg = await response.Content.ReadAsAsync<MessageToUser>();

                return msg;

            }
            catch (Exception)
            {

            }
            return null;
        }

        public async Task<List<MessageToUserM>> GetAllMessagesAsync()
        {
            // With BaseAddress ending in a slash, joining gives the base followed by api/messages.
            // Only PathAndQuery is sent, and GetAsync resolves it against BaseAddress. A failed
            // request or a non-success status returns the empty list, never null.
            Uri url = new Uri(string.Format(string.Format("{0}api/messages", this._WebClient.BaseAddress)));
            var path = url.PathAndQuery;

            List<MessageToUserM> result = new List<MessageToUserM>();
            List<MessageToUser> messages;

            try
            {
                HttpResponseMessage response = await _WebClient.GetAsync(path);
                if (response.IsSuccessStatusCode)
                {
                    messages = await response.Content.ReadAsAsync<List<MessageToUser>>();
                    result = GetMessagesModels(messages);
                }
                else
                {

                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        public async Task<List<MessageToUserM>> GetPublicMessagesAsync()
        {
            Uri url = new Uri(string.Format(string.Format("{0}api/messages/public2", this._WebClient.BaseAddress)));
            var path = url.PathAndQuery;

            List<MessageToUserM> result = new List<MessageToUserM>();
            List<MessageToUser> messages;

            try
            {

                // Each Instance read may reload the client and rescan folders while the client has
                // no e-mail, and that work runs before the request is sent.
                AppClientM appClient = AppDataSrv.Instance.AppClient;
                AppStatusM appStatus = AppDataSrv.Instance.AppStatus;
                ClientDataM clientData = new ClientDataM(appClient,appStatus);

                HttpResponseMessage response = await _WebClient.PostAsJsonAsync<ClientDataM>(path, clientData);

                if (response.IsSuccessStatusCode)
                {
                    // If the body deserializes to null, GetMessagesModels throws and the catch
                    // keeps the empty result.
                    messages = await response.Content.ReadAsAsync<List<MessageToUser>>();
                    result = GetMessagesModels(messages);
                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// GET form of the public-messages call that sends no client data; it falls back to an
        /// empty list in the same way.
        /// </summary>
        public async Task<List<MessageToUserM>> GetPublicMessagesAsync_OLD()
        {
            Uri url = new Uri(string.Format(string.Format("{0}api/messages/public", this._WebClient.BaseAddress)));
            var path = url.PathAndQuery;

            List<MessageToUserM> result = new List<MessageToUserM>();
            List<MessageToUser> messages;

            try
            {
                HttpResponseMessage response = await _WebClient.GetAsync(path);
                if (response.IsSuccessStatusCode)
                {
                    messages = await response.Content.ReadAsAsync<List<MessageToUser>>();
                    result = GetMessagesModels(messages);
                }
                else
                {

                }
            }
            catch (Exception)
            {

            }


            return result;
        }

        /// <summary>
        /// Sends a HEAD request with a three-second timeout and without following redirects. Any
        /// response GetResponse returns counts as up, while errors, timeouts and statuses it raises
        /// as WebException return false.
        /// </summary>
        private bool Ping(string url)
        {
            try
            {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                request.Timeout = 3000;
                request.AllowAutoRedirect = false; // find out if this site is up and don't follow a redirector
                request.Method = "HEAD";

                using (var response = request.GetResponse())
                    return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Blocks the caller for up to three seconds. It pings the current ServerAddress, which can
        /// differ from the client's base address if ServerAddress changed after Instance was built.
        /// </summary>
        public bool IsServerOnLine()
        {
            return Ping(ServerAddress);
        }

        /// <summary>
        /// Asks the server to count a view of msgId and returns the boolean in the response body;
        /// returns false on any failure.
        /// </summary>
        public async Task<bool> UpdateMessageViews(int msgId)
        {

            Uri url = new Uri(string.Format(string.Format("{0}api/messages/viewscount/{1}", this._WebClient.BaseAddress, msgId)));

            bool result = false;

            try
            {
                HttpResponseMessage response = await _WebClient.GetAsync(url.PathAndQuery);
                if (response.IsSuccessStatusCode)
                {
                    result = await response.Content.ReadAsAsync<bool>();
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {

            }

            return result;
        }


        /// <summary>
        /// Builds a new AutoMapper configuration on every call, so mapping a list of n messages
        /// builds n configurations.
        /// </summary>
        public MessageToUserM GetMessageModel(MessageToUser message)
        {
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                cfg.CreateMap<MessageToUser, MessageToUserM>();
                cfg.IgnoreUnmapped();
            });
            var mapper = config.CreateMapper();
            MessageToUserM output = mapper.Map<MessageToUser, MessageToUserM>(message);
            return output;
        }

        public List<MessageToUserM> GetMessagesModels(List<MessageToUser> messages)
        {
            var output = new List<MessageToUserM>();
            messages.ForEach(x => output.Add(GetMessageModel(x)));



            return output;
        }

        /// <summary>
        /// Posts the action stamped with local time from DateTime.Now. The response status is not
        /// checked and every failure is swallowed, so callers cannot know whether the action was
        /// recorded.
        /// </summary>
        public async Task CreateClientAction(string clientUid, string name)
        {
            Uri url = new Uri(string.Format(string.Format("{0}api/client/postclientaction", this._WebClient.BaseAddress)));
            var path = url.PathAndQuery;

            try
            {

                var model = new ClientActionM
                {
                    ClientUid = clientUid,
                    ActionName = name,
                    ActDateAndTime = DateTime.Now
                };

                var postTask = await _WebClient.PostAsJsonAsync<ClientActionM>(path, model);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Same post with the client's contact fields added; a null client throws inside the try
        /// and is swallowed.
        /// </summary>
        public async Task CreateClientAction(AppClientM client, string name)
        {
            Uri url = new Uri(string.Format(string.Format("{0}api/client/postclientaction", this._WebClient.BaseAddress)));
            var path = url.PathAndQuery;

            try
            {

                var model = new ClientActionM
                {
                    ClientUid = client.ClientUid,
                    ActionName = name,
                    ActDateAndTime = DateTime.Now,
                    Email = client.ClientEmail,
                    CompanyName = client.CompanyName,
                    Phone = client.Phone,
                    FirstName = client.FirstName,
                    LastName = client.LastName
                };

                var postTask = await _WebClient.PostAsJsonAsync<ClientActionM>(path, model);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Returns true only while the marker file exists, and deletes it so the next call returns
        /// false; if the delete fails, later calls return true again. An empty path from
        /// GetRvtFirstRunFilePath gives false.
        /// </summary>
        public bool IsRvtFirstAppRun()
        {
            bool result = false;
            string file_path = this.GetRvtFirstRunFilePath();

            if (! string.IsNullOrEmpty(file_path))
            {
                FileInfo info = new FileInfo(file_path);
                if (info.Exists)
                {
                    result = true;
                    try
                    {
                        info.Delete();
                    }
                    catch
                    {
                    }

                }
            }

            return result;
        }


        private string GetRvtFirstRunFilePath()
        {
            string filePath = string.Empty;
            try
            {
                // For an assembly in C:\App\Bin the marker is C:\App\Common\teken_first_revit.txt;
                // any failure leaves the path empty.
                DirectoryInfo di = new DirectoryInfo(AssemblyDirectory);
                filePath = Path.Combine(di.Parent.FullName,"Common","teken_first_revit.txt");
            }
            catch 
            {

            }
            return filePath;
        }

        private string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        #endregion
    }

    
       
    
}
