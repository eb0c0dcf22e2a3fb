using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALVORO;
using JALVORO.RVT.Commands;
using Newtonsoft.Json.Linq;
using MSG = RENTERIX.MSG;
using Xunit;

namespace Suite.Tests.Catalog
{
    /// <summary>The ribbon's "update catalog" command against the catalog server stand-in, at the address
    /// and with the user the settings file beside the add-in names.</summary>
    public class UpdateCatalogTests : IDisposable
    {
        /// <summary>
        /// Read once; the server is started with the same address and user, so the command reaches
        /// it with these settings.
        /// </summary>
        private static readonly JObject Settings = JObject.Parse(File.ReadAllText(Path.Combine(HostApp.AssemblyDirectory, RENTERIX.SL.App.CONFIG_FILE_NAME)));
        private static readonly string InstalledCatalog = Path.Combine(HostApp.AssemblyDirectory, AppDefinitions.APP_CATALOG_DIR_NAME, "elleria_family_catalog.json");
        private static readonly string InstalledMeta = Path.Combine(HostApp.AssemblyDirectory, AppDefinitions.APP_DATA_DIR_NAME, "elleria_family_catalog.meta.json");
        /// <summary>
        /// A fresh folder per test, deleted in Dispose.
        /// </summary>
        private readonly string _served = Path.Combine(Path.GetTempPath(), "catalogs-" + Guid.NewGuid());
        private CatalogServer.CatalogServer _server;

        /// <summary>The host has started the add-in, which sets up its logging, before any command runs.</summary>
        public UpdateCatalogTests()
        {
            AddIn.Start();
            // The catalog folder must exist before files are written into it.
            Directory.CreateDirectory(Path.GetDirectoryName(InstalledCatalog));
            File.Delete(InstalledCatalog);
            File.Delete(InstalledMeta);
            Directory.CreateDirectory(Path.Combine(_served, "artifacts", "Catalog"));
            // TaskDialog.Shown is static and shared, so each test starts with an empty list.
            TaskDialog.Shown.Clear();
        }

        public void Dispose()
        {
            _server?.Dispose();
            // TaskDialog.Answer is static, so it is reset here; otherwise a later test would reuse
            // this answer.
            TaskDialog.Answer = TaskDialogResult.Close;
            Directory.Delete(_served, true);
            File.Delete(InstalledCatalog);
            File.Delete(InstalledMeta);
        }

        /// <summary>
        /// The name is the only part that varies, so installed content can be told apart, e.g. "v1"
        /// against "v1 changed".
        /// </summary>
        private static string Catalog(string name) => $"{{\"CatalogId\":\"c1\",\"CatalogName\":\"{name}\",\"TreeItems\":[{{\"id\":\"1\",\"items\":[]}}],\"unitDefinition\":{{\"Length\":\"mm\"}}}}";

        /// <summary>
        /// CreatedOn takes the version as its last character, so versions here must be one
        /// character long.
        /// </summary>
        private static string Meta(string version) => $"{{\"CatalogId\":\"c1\",\"CatalogName\":\"Families\",\"Version\":\"{version}\",\"CreatedOn\":\"2024-05-0{version}\"}}";

        /// <summary>Puts a catalog's metadata and the catalog, where given, on the server and starts it, once.</summary>
        private void Serve(string version, string catalog, string password = null)
        {
            if (version != null)
                File.WriteAllText(Path.Combine(_served, "artifacts", "elleria_family_catalog.meta.json"), Meta(version));
            if (catalog != null)
                File.WriteAllText(Path.Combine(_served, "artifacts", "Catalog", "elleria_family_catalog.json"), catalog);
            // The server starts only on the first call; later calls only rewrite files, so a
            // password given then is ignored.
            if (_server == null)
            {
                _server = new CatalogServer.CatalogServer(_served, (string)Settings["ServerURI"], (string)Settings["UserId"], password ?? (string)Settings["Password"]);
                _server.Start();
            }
        }

        /// <summary>As the ribbon's button does.</summary>
        private static Result Run(TaskDialogResult answer)
        {
            // The reply given to the question dialog the command shows.
            TaskDialog.Answer = answer;
            string message = "";
            return new UpdateCatalogCmd().Execute(new ExternalCommandData(new UIApplication(new UIControlledApplication(), new UIDocument(new Document()))), ref message, new ElementSet());
        }

        private static string[] Dialogs() => TaskDialog.Shown.Select(d => d.MainInstruction).ToArray();

        private static void AssertInstalled(string catalog, string version)
        {
            // Compared as JSON rather than as text, so the layout of the written file does not
            // matter.
            Assert.True(JToken.DeepEquals(JToken.Parse(catalog), JToken.Parse(File.ReadAllText(InstalledCatalog))));
            Assert.True(JToken.DeepEquals(JToken.Parse(Meta(version)), JToken.Parse(File.ReadAllText(InstalledMeta))));
        }

        [Fact]
        public void NewCatalog_IsOfferedAndInstalledWhole()
        {
            Serve("2", Catalog("v2"));

            Assert.Equal(Result.Succeeded, Run(TaskDialogResult.Yes));

            // The offer names the catalog, its version and CreatedOn, in that order.
            Assert.Equal(new[] { string.Format(MSG.MSG_INFO_NEW_WEB_CATALOG, "Families", "2", "2024-05-02"), MSG.MSG_INFO_NEW_WEB_CATALOG_OK }, Dialogs());
            AssertInstalled(Catalog("v2"), "2");
        }

        [Fact]
        public void SameVersion_IsNotInstalledAgain_ANewerOneIs()
        {
            Serve("1", Catalog("v1"));
            Run(TaskDialogResult.Yes);
            // Same version with changed content: the decision to install goes by version only.
            Serve("1", Catalog("v1 changed"));
            // Cleared so that only the second run's dialogs are checked.
            TaskDialog.Shown.Clear();

            Assert.Equal(Result.Succeeded, Run(TaskDialogResult.Yes));
            Assert.Equal(new[] { MSG.MSG_INFO_WEB_NO_NEED_UPDATE_DLG }, Dialogs());
            AssertInstalled(Catalog("v1"), "1");

            Serve("2", Catalog("v2"));
            Assert.Equal(Result.Succeeded, Run(TaskDialogResult.Yes));
            AssertInstalled(Catalog("v2"), "2");
        }

        [Fact]
        public void DeclinedQuestion_InstallsNothing()
        {
            Serve("2", Catalog("v2"));

            Assert.Equal(Result.Cancelled, Run(TaskDialogResult.No));

            // Only the question was shown, with no success or error message after it.
            Assert.Single(Dialogs());
            Assert.False(File.Exists(InstalledCatalog) || File.Exists(InstalledMeta));
        }

        [Theory]
        [InlineData("unreachable", MSG.MSG_WRN_WEB_CAT_NOT_FOUND)]
        [InlineData("nothing served", MSG.MSG_WRN_WEB_CAT_NOT_FOUND)]
        [InlineData("catalog missing", MSG.MSG_INFO_NEW_WEB_CATALOG_ERR)]
        [InlineData("wrong password", MSG.MSG_INFO_NEW_WEB_CATALOG_ERR)]
        public void Failure_GivesItsWarningAndChangesNothing(string failure, string warning)
        {
            File.WriteAllText(InstalledCatalog, Catalog("v1"));
            File.WriteAllText(InstalledMeta, Meta("1"));
            // unreachable starts no server; nothing served serves no files; catalog missing serves
            // only metadata; wrong password serves both but expects a password the settings do not
            // hold.
            if (failure != "unreachable")
                Serve(failure == "nothing served" ? null : "2", failure == "wrong password" ? Catalog("v2") : null, failure == "wrong password" ? "other" : null);

            Assert.Equal(Result.Failed, Run(TaskDialogResult.Yes));

            Assert.Equal(warning, Dialogs().Last());
            // On every failure the earlier install stays as it was.
            AssertInstalled(Catalog("v1"), "1");
        }
    }
}
