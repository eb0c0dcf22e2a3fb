using System;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using RENTERIX.PL.ViewModels;
using RENTERIX.RVT;
using RENTERIX.RVT.Commands;
using UpdateCatalogCmd = JALVORO.RVT.Commands.UpdateCatalogCmd;

namespace JALVORO.RVT
{
    /// <summary>
    /// The add-in's ribbon: its tab with the common and the catalog panel, one push button per
    /// command; it also connects the pane's view model to Revit through the request handler.
    /// </summary>
    public class Ribbon
    {
        private readonly UIControlledApplication _application;

        public Ribbon(UIControlledApplication application)
        {
            _application = application;
        }

        public void Create()
        {
            // CreateRibbonTab throws when the tab already exists, so several add-ins can share it.
            try
            {
                _application.CreateRibbonTab(AppDefinitions.APP_RIBBON_NAME);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                // The tab already exists
            }

            RibbonPanel commonPanel = _application.CreateRibbonPanel(AppDefinitions.APP_RIBBON_NAME, AppDefinitions.APP_RIBBON_PANEL1_NAME);
            AddButton(commonPanel, typeof(ShowHideMainAppPanelCmd), "Main Panel");

            RibbonPanel catalogPanel = _application.CreateRibbonPanel(AppDefinitions.APP_RIBBON_NAME, AppDefinitions.APP_RIBBON_PANEL2_NAME);
            AddButton(catalogPanel, typeof(ExportProjElementsCmd), "Export All");
            AddButton(catalogPanel, typeof(ExportSelectedProjElementsCmd), "Export Selected");
            AddButton(catalogPanel, typeof(ImportProjElementsCmd), "Import");
            AddButton(catalogPanel, typeof(UpdateCatalogCmd), "Update Catalog");

            RvtConnectionInit();
        }

        /// <summary>
        /// The command class also answers whether its button is enabled.
        /// </summary>
        private static void AddButton(RibbonPanel panel, Type command, string text)
        {
            panel.AddItem(new PushButtonData(command.Name, text, command.Assembly.Location, command.FullName)
            {
                AvailabilityClassName = command.FullName,
            });
        }

        /// <summary>
        /// The request handler runs the pane's requests when Revit raises its external event; the
        /// host view model gets both, with the dispatcher of Revit's UI thread.
        /// </summary>
        private static void RvtConnectionInit()
        {
            RvtRequestHandler requestHandler = new RvtRequestHandler();
            ExternalEvent requestExternalEvent = ExternalEvent.Create(requestHandler);
            HostApp.HostVM = new HostVM(requestExternalEvent, requestHandler, Dispatcher.CurrentDispatcher);
        }
    }
}
