using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Services;
using EVREDOR.COM.PL.Utils;
using Xunit;

namespace Suite.Tests.Parts
{
    /// <summary>One class, so the tests of the shared data folder, registry key and server run one at a time.</summary>
    public class EvredorComTests
    {
        /// <summary>
        /// Each test gets a fresh folder, so files left by other tests or runs never feed
        /// AppDataSrv.
        /// </summary>
        private static string NewWorkingFolder()
        {
            DataIO.WorkingFolder = Path.Combine(Path.GetTempPath(), "evredor-" + Guid.NewGuid());
            return DataIO.WorkingFolder;
        }

        /// <summary>
        /// Messages differ only by Uid and by day in May 2020; the day defaults to 1.
        /// </summary>
        private static MessageToUserM Msg(string uid, int day = 1) => new MessageToUserM { Uid = uid, ModifiedDateAndTime = new DateTime(2020, 5, day) };

        [Fact]
        public void StatusAndClientFiles_AreWrittenAndReadBack()
        {
            string folder = NewWorkingFolder();
            var first = new AppDataSrv();
            // An empty folder means first use, and the status file is written during construction.
            Assert.True(first.AppStatus.IsFirstUse);
            Assert.True(File.Exists(Path.Combine(folder, AppDataSrv.APP_STATUS_FILE_NAME)));

            first.AppStatus.IsFirstUse = false;
            first.AppStatus.MessagesStatus["m1"] = false;
            first.SaveData<AppStatusM>(first.AppStatus, AppDataSrv.APP_STATUS_FILE_NAME);
            first.SaveData<AppClientM>(new AppClientM { ClientUid = "uid-0", ClientEmail = "x@y.z", FirstName = "Dana" }, AppDataSrv.APP_CLIENT_FILE_NAME);
            // A new instance reads the files from disk, so the asserts below prove the round trip.
            var second = new AppDataSrv();
            Assert.False(second.AppStatus.IsFirstUse);
            Assert.False(second.AppStatus.MessagesStatus["m1"]);
            Assert.Equal(("uid-0", "x@y.z", "Dana"), (second.AppClient.ClientUid, second.AppClient.ClientEmail, second.AppClient.FirstName));
        }

        [Fact]
        public void ClientFile_IsMirroredToTheRegistry_AndTheRegistryFillsAMissingFile()
        {
            string folder = NewWorkingFolder();
            DataIO.Write<AppClientM>(new AppClientM { ClientUid = "uid-1", ClientEmail = "a@b.c", Phone = "123" }, Path.Combine(folder, AppDataSrv.APP_CLIENT_FILE_NAME));
            // Constructing AppDataSrv copies the client file into the registry.
            new AppDataSrv();
            AppClientM stored = WinRegSrv.Instance.LoadAppClient();
            Assert.Equal(("uid-1", "a@b.c", "123"), (stored.ClientUid, stored.ClientEmail, stored.Phone));

            WinRegSrv.Instance.SaveAppClient(new AppClientM { ClientUid = "uid-2", ClientEmail = "d@e.f" });
            // A client with no phone overwrites the earlier "123" with an empty string.
            Assert.Equal("", WinRegSrv.Instance.GetValue(WinRegSrv.USER_PHONE));
            // The new folder has no client file, so the client has to come from the registry.
            NewWorkingFolder();
            Assert.Equal("d@e.f", new AppDataSrv().AppClient.ClientEmail);
        }

        [Fact]
        public void IgnoreList_ShowsNewMessages_HidesIgnoredOnes_AndForgetsGoneOnes()
        {
            var status = new AppStatusM();
            status.SetDefault();
            status.MessagesStatus["x"] = true;
            status.MessagesStatus["y"] = false;
            // "x" is dropped because it is not in the incoming list, "y" is hidden because it is
            // false, and the new "z" is shown and recorded as true.
            Assert.Equal(new[] { "z" }, status.FilterByIgnoreList(new List<MessageToUserM> { Msg("y"), Msg("z") }).Select(m => m.Uid));
            Assert.Equal(new Dictionary<string, bool> { ["y"] = false, ["z"] = true }, status.MessagesStatus);

            status.AddIgnoreMessages(new List<MessageToUserM> { Msg("z") });
            Assert.Empty(status.FilterByIgnoreList(new List<MessageToUserM> { Msg("y"), Msg("z") }));
        }

        [Fact]
        public void VersionFilter_KeepsMessagesChangedAfterTheRelease()
        {
            var version = new AppVersionM();
            version.SetDefault();
            // A message changed on the default release date is dropped; only the later one is
            // kept.
            Assert.Equal(new[] { "later" }, version.FilterByAppVersion(new List<MessageToUserM> { Msg("same", 1), Msg("later", 2) }).Select(m => m.Uid));
        }

        [Fact]
        public void LogSrv_WritesToAppLogBesideTheAssembly()
        {
            string marker = "evredor-log-" + Guid.NewGuid();
            LogSrv.Instance.Log.Info(marker);
            string file = Path.Combine(PathHelper.AssemblyDirectory, "Logs", "AppLog.txt");
            // The logger keeps the file open, so it must be read with FileShare.ReadWrite.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(marker, reader.ReadToEnd());
            var root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
            // The root logger has exactly one memory appender, and it is expected to hold no
            // events after the write.
            Assert.Empty(root.Appenders.OfType<log4net.Appender.MemoryAppender>().Single().GetEvents());
        }

        [Fact]
        public void Messages_AreFetchedCountedAndReported_AgainstTheServer()
        {
            NewWorkingFolder();
            using (var server = new MessageServer.MessageServer(Loopback.Prefix()))
            {
                server.Messages.Add(new EVREDOR.COM.BL.MessageToUser { Id = 1, Uid = "a", Title = "Hello", IsPublic = true });
                server.Messages.Add(new EVREDOR.COM.BL.MessageToUser { Id = 2, Uid = "b", Title = "Private" });
                server.Start();
                // The address is set before Instance is used.
                Msg2UserSrv.ServerAddress = server.Prefix;
                Msg2UserSrv srv = Msg2UserSrv.Instance;

                Assert.True(srv.IsServerOnLine());
                // The full list includes the private message, while the public list keeps only
                // IsPublic ones.
                Assert.Equal(new[] { "Hello", "Private" }, srv.GetAllMessagesAsync().Result.Select(m => m.Title));
                Assert.Equal(new[] { "a" }, srv.GetPublicMessagesAsync().Result.Select(m => m.Uid));
                // Fetching messages registers AppDataSrv's client uid with the server.
                Assert.Contains(AppDataSrv.Instance.AppClient.ClientUid, server.Clients.Keys);

                Assert.True(srv.UpdateMessageViews(1).Result);
                // An unknown id reports false and leaves the counts unchanged.
                Assert.False(srv.UpdateMessageViews(9).Result);
                Assert.Equal(1, server.Messages[0].ViewsCount);

                srv.CreateClientAction(new AppClientM { ClientUid = "c1", ClientEmail = "c@d.e" }, "Opened").Wait();
                Assert.Equal(("c1", "Opened", "c@d.e"), (server.ClientActions[0].ClientUid, server.ClientActions[0].ActionName, server.ClientActions[0].Email));
                Assert.Equal("Hello", srv.GetMessage("client-42", "1").Result.Title);
                // An unknown message id gives null, not an exception.
                Assert.Null(srv.GetMessage("client-42", "9").Result);
                Assert.Equal(new[] { "a" }, srv.GetPublicMessagesAsync_OLD().Result.Select(m => m.Uid));
            }
        }
    }
}
