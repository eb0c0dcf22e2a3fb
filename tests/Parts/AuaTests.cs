using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using ELLERIA.AUA.Core;
using ELLERIA.AUA.Core.Models;
using ELLERIA.AUA.PL.ViewModels;
using ELLERIA.AUA.Services;
using Newtonsoft.Json;
using Xunit;

namespace Suite.Tests.Parts
{
    public class AuaTests
    {
        [Theory]
        [InlineData("900150983cd24fb0d6963f7d28e17f72", "a9d6c8324dd7c13bf798e82164c14c0bfe27f39f", true)]
        [InlineData("900150983cd24fb0d6963f7d28e17f72", "a9f2e74a245d0fc0f6f19df24dc2f98a60a6d226", false)]
        [InlineData("900150983CD24FB0D6963F7D28E17F72", "a9d6c8324dd7c13bf798e82164c14c0bfe27f39f", false)]
        public void CompareFileCheckSum_NeedsBothLowerCaseSums(string md5, string sha1, bool same)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "abc");
            Assert.Equal(same, HashSrv.Instance.CompareFileCheckSum(path, new CheckSum { MD5 = md5, SHA1 = sha1 }));
        }

        [Fact]
        public void JsonSrv_WritesAndReadsBack()
        {
            var response = new AppUpdateResponseViewModel { Id = 3, CurrentVersion = "2.1", MandatoryUpdateMode = 1 };
            // Formatting.None writes no whitespace, so the exact-text check below holds.
            string json = JsonSrv.Instance.Get(response, Formatting.None);
            Assert.Contains("\"MandatoryUpdateMode\":1", json);
            UpdateInfoEventArgs args = JsonSrv.Instance.Get<AppUpdateResponseViewModel>(json).GetUpdateInfoArgs();
            Assert.Equal(3, args.Id);
            Assert.Equal("2.1", args.CurrentVersion);
        }

        [Fact]
        public void LocalAppInfo_IsReadFromItsFile_AndFeedsTheUpdateRequest()
        {
            string path = Path.GetTempFileName();
            // The backslashes are escaped twice, for C# and then for JSON, so the path reads
            // C:\Apps.
            File.WriteAllText(path, "{\"company\":\"Co\",\"title\":\"Area\",\"location\":\"C:\\\\Apps\",\"version\":\"1.2\",\"email\":\"a@b.c\"}");
            LocalAppInfo info = JsonSrv.Instance.Read<LocalAppInfo>(path);
            Assert.Equal(("Area", "C:\\Apps", "1.2"), (info.AppName, info.InstallationPath, info.InstalledVersion));

            var request = new AppUpdateRequestViewModel(info);
            Assert.Equal(("Area", "1.2", "Co", "a@b.c"), (request.Title, request.Version, request.CompanyName, request.Email));
        }

        [Fact]
        public void LogSrv_WritesToItsLogFile()
        {
            string marker = "aua-log-" + Guid.NewGuid();
            LogSrv.Instance.Log.Info(marker);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "EzPlanning.log");
            // FileShare.ReadWrite lets the file be read while the logger holds it open.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(marker, reader.ReadToEnd());
        }

        [Fact]
        public void MyWebClient_DownloadsWithBasicAuthentication()
        {
            string prefix = Loopback.Prefix();
            string received = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                Task serve = Task.Run(() =>
                {
                    // GetContext blocks until one request arrives; each serving task answers
                    // exactly one.
                    HttpListenerContext context = listener.GetContext();
                    received = context.Request.Headers["Authorization"];
                    byte[] body = System.Text.Encoding.UTF8.GetBytes("package");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                var client = new MyWebClient();
                IAuthentication auth = new BasicAuthentication("a", "b");
                auth.Apply(ref client);
                string path = Path.GetTempFileName();
                client.DownloadFile(prefix + "setup.exe", path);
                // The waits are bounded so that a missing request cannot hang the test.
                serve.Wait(5000);
                Assert.Equal("package", File.ReadAllText(path));
                Assert.Equal(new Uri(prefix + "setup.exe"), client.ResponseUri);

                // An empty reply; the async download must still record the response URI.
                serve = Task.Run(() => listener.GetContext().Response.Close());
                client = new MyWebClient();
                client.DownloadFileTaskAsync(prefix + "setup.exe", path).Wait(5000);
                serve.Wait(5000);
                Assert.Equal(new Uri(prefix + "setup.exe"), client.ResponseUri);
            }
            // received is written on the serving task, which has finished by now.
            Assert.Equal("Basic YTpi", received);
        }

        [Theory]
        [InlineData(false, RemindLaterResult.RemindLater)]
        [InlineData(true, RemindLaterResult.UpdateNow)]
        public void RemindLaterDialog_CloseGivesTheChoice_SkipGivesSkip(bool updateNow, RemindLaterResult expected)
        {
            var vm = new RemindLaterDialogVM { IsCheckedUpdateNow = updateNow };
            vm.CloseCmd.Execute(null);
            Assert.Equal(expected, vm.Result);
            // Skip overrides whatever CloseCmd set before it.
            vm.SkipThisVersionCmd.Execute(null);
            Assert.Equal(RemindLaterResult.Skip, vm.Result);
        }
    }

    internal static class Loopback
    {
        /// <summary>An http prefix on 127.0.0.1 at a port that is free now.</summary>
        public static string Prefix()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            // The port is released so that HttpListener can bind to it.
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
