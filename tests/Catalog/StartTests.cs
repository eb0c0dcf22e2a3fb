using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALVORO;
using JALVORO.RVT;
using JALVORO.RVT.Events;
using RENTERIX.SL;
using Xunit;

namespace Suite.Tests.Catalog
{
    /// <summary>The catalog add-in's start in the host, in the parts that run without WPF.</summary>
    public class StartTests
    {
        [Fact]
        public void HostApp_ConfiguresLoggingFromTheAddInFolder()
        {
            // Start configures logging, so the entry below must reach the file in the add-in's
            // logs folder.
            AddIn.Start();
            string entry = "start " + Guid.NewGuid();

            LogSrv.Instance.Info(entry);

            string logs = Path.Combine(HostApp.AssemblyDirectory, "logs");
            // The file name holds the current user name, so exactly one log matches for the user
            // running the test.
            string log = Directory.GetFiles(logs).Single(f => Path.GetFileName(f) == $"ELLERIA_ELVADEX_LOG_2019_{Environment.UserName}.log");
            // FileShare.ReadWrite lets the file be read while the logger still holds it open.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(entry, reader.ReadToEnd());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Ribbon_MakesTheTabPanelsAndOneButtonPerCommand(bool tabMadeByAnotherAddIn)
        {
            UIControlledApplication app = new UIControlledApplication();
            // With the tab made beforehand, Create must reuse it rather than fail.
            if (tabMadeByAnotherAddIn)
                app.CreateRibbonTab(AppDefinitions.APP_RIBBON_NAME);

            new Ribbon(app).Create();

            var panels = app.GetRibbonPanels(AppDefinitions.APP_RIBBON_NAME);
            Assert.Equal(new[] { AppDefinitions.APP_RIBBON_PANEL1_NAME, AppDefinitions.APP_RIBBON_PANEL2_NAME }, panels.Select(p => p.Name));
            var buttons = panels.SelectMany(p => p.GetItems()).Cast<PushButton>().ToList();
            // Button names equal the command class names, in panel order.
            Assert.Equal(new[] { "ShowHideMainAppPanelCmd", "ExportProjElementsCmd", "ExportSelectedProjElementsCmd", "ImportProjElementsCmd", "UpdateCatalogCmd" }, buttons.Select(b => b.Name));
            // GetType with throwOnError set fails the test on any ClassName that does not resolve.
            Assert.All(buttons, b => Assert.True(typeof(IExternalCommand).IsAssignableFrom(typeof(HostApp).Assembly.GetType(b.ClassName, true))));
        }

        [Fact]
        public void Ribbon_HandsTheRequestHandlerAndItsEventToTheHostViewModel()
        {
            new Ribbon(new UIControlledApplication()).Create();

            Assert.NotNull(HostApp.HostVM.GemsModelHandler);
            // The view model must hold the very instance the service exposes, not a copy.
            Assert.Same(HostApp.HostVM.GemsModelHandler, RENTERIX.Services.GemsModelHandler.Instance);
        }

        private class PaneView : IDockablePaneProvider
        {
            public DockablePaneProviderData Data;

            public void SetupDockablePane(DockablePaneProviderData data) => Data = data;
        }

        [Fact]
        public void DckPane_RegistersTheMainPaneAndKeepsItsView()
        {
            UIControlledApplication app = new UIControlledApplication();
            PaneView view = new PaneView();

            DckPane.Register(app, view);

            DockablePane pane = app.GetDockablePane(new DockablePaneId(new Guid(AppDefinitions.DOCK_PANE_ID)));
            Assert.Equal(AppDefinitions.MAIN_PANEL_TITLE, pane.GetTitle());
            Assert.Same(view.Data, pane.Data);
            // Register keeps the given view in DckPane.Control.
            Assert.Same(view, DckPane.Control);
        }

        [Theory]
        [InlineData(false, "License configuration file not found.")]
        [InlineData(true, "License file not found.")]
        public void OnStartup_WithoutTheLicenceRuntime_RefusesAndMakesNothing(bool licConfig, string told)
        {
            string config = Path.Combine(HostApp.AssemblyDirectory, "lic.config");
            if (licConfig)
                File.WriteAllText(config, "{\"PathToLicDir\": \"" + HostApp.AssemblyDirectory.Replace("\\", "\\\\") + "\"}");
            UIControlledApplication app = new UIControlledApplication();
            try
            {
                Assert.Equal(Result.Cancelled, AddIn.Start().OnStartup(app));
            }
            finally
            {
                // The config is deleted even if the assert fails, so other tests see no config.
                File.Delete(config);
            }

            // Refusal shows two dialogs: the reason first, then res322.
            Assert.Equal(new[] { told, "res322" }, TaskDialog.Shown.Skip(TaskDialog.Shown.Count - 2).Select(d => d.MainInstruction));
            // Only the built-in add-ins tab exists afterwards, so no tab, panel or pane was made.
            Assert.Equal(new[] { UIControlledApplication.AddInsTabName }, app.GetRibbonTabNames());
            Assert.Empty(app.GetRegisteredPanes());
        }
    }
}
