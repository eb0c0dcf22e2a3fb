// Stand-in of the catalog server that the catalog add-in calls (RENTERIX SL/WebServiceSrv); the real server
// can't be had. Serves the files under a folder as they are, by their path:
//   GET artifacts/elleria_family_catalog.meta.json     the catalog's metadata
//   GET artifacts/Catalog/elleria_family_catalog.json  the catalog; files under artifacts/Catalog need
//       the header X-Auth-Token, Base64 of "user@password@version", with the server's user and password
// It answers 401 when that token is missing or wrong and 404 for a file it does not have.
//
//   CatalogServer <folder> <prefix, e.g. http://127.0.0.1:8731/> <user> <password>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CatalogServer
{
    public class CatalogServer : IDisposable
    {
        private const string PROTECTED_DIR = "artifacts/catalog/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;
        private readonly string _user;
        private readonly string _password;

        public CatalogServer(string folder, string prefix, string user, string password)
        {
            _folder = folder;
            _user = user;
            _password = password;
            _listener.Prefixes.Add(prefix);
        }

        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: CatalogServer <folder> <prefix> <user> <password>");
                return 2;
            }
            using (CatalogServer server = new CatalogServer(args[0], args[1], args[2], args[3]))
            {
                server.Start();
                Console.WriteLine($"Serving {Path.GetFullPath(args[0])} at {args[1]}");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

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
            // Repeated slashes count as one, as on common web servers.
            string[] parts = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string path = string.Join("/", parts);
            string file = Path.Combine(new[] { _folder }.Concat(parts).ToArray());
            if (path.StartsWith(PROTECTED_DIR, StringComparison.OrdinalIgnoreCase) && !IsTokenValid(context.Request.Headers["X-Auth-Token"]))
                context.Response.StatusCode = 401;
            else if (context.Request.HttpMethod != "GET" || parts.Contains("..") || !File.Exists(file))
                context.Response.StatusCode = 404;
            else
            {
                byte[] bytes = File.ReadAllBytes(file);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }

        /// <summary>The token is Base64 of "user@password@version"; the version is not checked.</summary>
        private bool IsTokenValid(string token)
        {
            try
            {
                string[] fields = Encoding.UTF8.GetString(Convert.FromBase64String(token ?? "")).Split('@');
                return fields.Length == 3 && fields[0] == _user && fields[1] == _password;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
