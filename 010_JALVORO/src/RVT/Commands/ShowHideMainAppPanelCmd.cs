using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommunityToolkit.Mvvm.Messaging;
using System.Runtime.CompilerServices;
using System.Windows;
using JALVORO.ApplicationBootstrapper;
using JALVORO.MainAssembly;
using RouteNames = TCADPLLIB.MVVM.RouteNames;

namespace JALVORO.RVT.Commands
{
    [
        Regeneration(RegenerationOption.Manual),
        Transaction(TransactionMode.Manual)
    ]
    public class ShowHideMainAppPanelCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Ribbon invocation does nothing; the panel is built only through ExecuteOnStartup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Always returns Failed, so Revit reports the command as not completed.
            return Result.Failed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        /// <summary>
        /// Runs once at startup; CreateRibbonPanel throws if a panel with this name already exists
        /// in the tab, so calling it twice fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result ExecuteOnStartup(UIControlledApplication ctrlApp, string title)
        {
            // Add a tab to the Revit UI if it doesn't already exist
            string tabName = AddIn.MainRibbonTabTitle;
            // CreateRibbonTab throws ArgumentException when the tab already exists, which is
            // swallowed so several add-ins can share one tab.
            try
            {
                ctrlApp.CreateRibbonTab(tabName);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                // The tab already exists
            }

            // Create a new ribbon panel in the specified tab

            string panelName = AddIn.MainRibbonAppPanelName;

            // Panel order on the tab follows creation order.
            RibbonPanel ribbonPanel =
                ctrlApp.CreateRibbonPanel(tabName, panelName);

            // Create a combo box for displaying information

            ComboBox comboBoxReUpload =
                ribbonPanel.AddItem(
                    new ComboBoxData(nameof(ComboBox))
                    { AllowTextEntry = false, Name = nameof(ComboBox) }) as ComboBox;

            // Both entries are built up front, but exactly one is added, chosen by the messenger
            // reply below.
            ComboBoxMemberData variousRevitCatalog =
                new("VARIOUS CATALOG",
                $"VARIOUS CATALOG FOR REVIT {ctrlApp.ActiveAddInId.GetAddInName().ToUpper()}")
                { ToolTip = "Special Categories Family" };

            ComboBoxMemberData attachCatalog =
                new("ATTACH CATALOG",
                $"ATTACH CATALOG FOR REVIT {ctrlApp.ActiveAddInId.GetAddInName().ToUpper()}")
                { ToolTip = "Attachment Categories Family" };

            // Send returns the handler's reply for the IsVariousApp query; this needs a recipient
            // registered on ForMainViewT before startup, otherwise Send throws.
            if (WeakReferenceMessenger.Default.Send(
                new AppMessage(AppMessageType.IsVariousApp), AppMessageToken.ForMainViewT))
            {
                // The combo holds a single item, so index 0 is always that item.
                _ = comboBoxReUpload.AddItem(variousRevitCatalog);
                comboBoxReUpload.SetCurrent(0);
            }
            else
            {
                _ = comboBoxReUpload.AddItem(attachCatalog);
                comboBoxReUpload.SetCurrent(0);
            }

            // A fixed-width font keeps the upper-case catalog labels aligned.
            comboBoxReUpload.Font = new("Consolas");
            comboBoxReUpload.ItemText = "CATALOG TYPE";

            // Create an application action button with image
            AppActionButton _ = ribbonPanel.AppActionButton(title,
                AddIn.ExecutingPath, "MainApp_Rvt").WithImage
                ("Resources/Icons/ApplicationIcons/appLogo-16.png",
                "Resources/Icons/ApplicationIcons/appLogo-32.png");

            // Initialize connections with the RVT (Revit) document
            RvtConnectionInit();

            // Reaching here means the tab, panel, combo, button and external event all exist.
            return Result.Succeeded; // Return success status
        }

        /// <summary>
        ///     Establishes a connection with the RVT document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RvtConnectionInit()
        {
            // Create a request handler for handling RVT requests
            RvtRequestHandler requestHandler = new();

            // Create an external event for executing the request in the Revit environment
            ExternalEvent requestExternalEvent =
                ExternalEvent.Create(requestHandler);

            // Send a message to the specified token with the external event and request handler
            WeakReferenceMessenger.Default.Send
            (new AppMessage(requestExternalEvent, requestHandler), AppMessageToken.ForRvtCommandT);
        }

        /// <summary>
        /// Returns an empty string rather than null when no application data or version is found,
        /// so callers can concatenate it directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersion()
        {
            // Retrieve the application data from the dependency injection service container
            ApplicationData applicationData =
                DependencyResolver
                .ServiceProvider
                .GetService<ISendToClientService>(RouteNames.Services.GeneralServiceDataName)
                .GetApplicationData(AddIn.ExecutingBinCatalogVar) as ApplicationData;

            // Get the version from the application data
            string version = applicationData?.Version;

            // Return the version or an empty string if version is null
            return version is not null ? version : string.Empty;
        }
    }
}
