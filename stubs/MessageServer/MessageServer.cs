// Stand-in of the user-message web server that EVREDOR.COM's Msg2UserSrv calls; the real server can't be had.
// Keeps messages, their view counts, the clients' posted data and client actions in memory (in the
// client's own models where it has them), and answers the calls the client makes:
//   GET  api/messages                  all messages
//   GET  api/messages/public           the public messages
//   GET  api/message/appUserId={user}&msgId={id}  the message of that id (404 when none)
//   POST api/messages/public2          the public messages (the body is the client's data, kept)
//   GET  api/messages/viewscount/{id}  counts one view of a message; true when the message exists
//   POST api/client/postclientaction   keeps one client action
// and HEAD or GET on the root, the client's online check.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EVREDOR.COM.BL;
using EVREDOR.COM.PL.Models;
using Newtonsoft.Json;

namespace MessageServer
{
    public class MessageStatus
    {
        public string MsgUid { get; set; }
        public bool MsgStatus { get; set; }
    }

    public class ClientData
    {
        public string ClientUid { get; set; }
        public List<MessageStatus> MessagesStatus { get; set; }
        public bool IsIgnoreFutureMsg { get; set; }
        public bool IsCollectUsageData { get; set; }
        public bool IsFirstUse { get; set; }
    }

    public class MessageServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();

        /// <param name="prefix">Where to listen, e.g. "http://127.0.0.1:8080/".</param>
        public MessageServer(string prefix)
        {
            Prefix = prefix;
            _listener.Prefixes.Add(prefix);
        }

        public string Prefix { get; }
        public List<MessageToUser> Messages { get; } = new List<MessageToUser>();
        public List<ClientActionM> ClientActions { get; } = new List<ClientActionM>();
        /// <summary>The last data each client posted, by ClientUid.</summary>
        public Dictionary<string, ClientData> Clients { get; } = new Dictionary<string, ClientData>();

        public void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        public void Dispose() => _listener.Close();

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            object result = null;
            int status = 200;
            lock (_lock)
            {
                if (path == "" && (request.HttpMethod == "HEAD" || request.HttpMethod == "GET"))
                    result = "online";
                else if (path == "api/messages" && request.HttpMethod == "GET")
                    result = Messages;
                else if (path == "api/messages/public" && request.HttpMethod == "GET")
                    result = Messages.Where(m => m.IsPublic).ToList();
                else if (path.StartsWith("api/message/") && request.HttpMethod == "GET")
                {
                    // The client joins its ids into the path, not the query.
                    string msgId = path.Substring("api/message/".Length).Split('&')
                        .Select(pair => pair.Split('=')).FirstOrDefault(pair => pair[0] == "msgid" && pair.Length == 2)?[1];
                    result = Messages.FirstOrDefault(m => m.Id.ToString() == msgId);
                    if (result == null)
                        status = 404;
                }
                else if (path == "api/messages/public2" && request.HttpMethod == "POST")
                {
                    ClientData client = JsonConvert.DeserializeObject<ClientData>(body);
                    if (client?.ClientUid != null)
                        Clients[client.ClientUid] = client;
                    result = Messages.Where(m => m.IsPublic).ToList();
                }
                else if (path.StartsWith("api/messages/viewscount/") && request.HttpMethod == "GET"
                    && int.TryParse(path.Substring("api/messages/viewscount/".Length), out int id))
                {
                    MessageToUser message = Messages.FirstOrDefault(m => m.Id == id);
                    if (message != null)
                        message.ViewsCount++;
                    result = message != null;
                }
                else if (path == "api/client/postclientaction" && request.HttpMethod == "POST")
                {
                    ClientActionM action = JsonConvert.DeserializeObject<ClientActionM>(body);
                    action.Id = ClientActions.Count + 1;
                    ClientActions.Add(action);
                    result = action;
                }
                else
                    status = 404;
            }
            context.Response.StatusCode = status;
            if (result != null && request.HttpMethod != "HEAD")
            {
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }
    }
}
