using System;
using Autodesk.Revit.UI;

namespace JALVORO.RVT.Events
{
    /// <summary>
    /// The add-in's dockable pane: its id, and the view Revit shows in it once registered.
    /// </summary>
    public static class DckPane
    {
        public static readonly DockablePaneId Id = new DockablePaneId(new Guid(AppDefinitions.DOCK_PANE_ID));

        /// <summary>
        /// The pane's view (a WPF element); held as an object so that this class loads where WPF
        /// is missing. Callers cast it to the view's type.
        /// </summary>
        public static object Control { get; private set; }

        /// <summary>
        /// Revit asks the provider at once how to set up the pane.
        /// </summary>
        public static void Register(UIControlledApplication application, IDockablePaneProvider provider)
        {
            application.RegisterDockablePane(Id, AppDefinitions.MAIN_PANEL_TITLE, provider);
            Control = provider;
        }
    }
}
