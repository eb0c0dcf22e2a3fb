/*
 * Ribbon command that toggles the add-in's dockable pane, found by the id in DckPane.Id: a shown
 * pane is hidden and a hidden one is shown. The static startup hook reports success, and
 * GetVersion returns null.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using TCADCATCOM.Utils;

namespace RENTERIX.RVT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ShowHideMainAppPanelCmd : IExternalCommand, IExternalCommandAvailability
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            DockablePane pane = commandData.Application.GetDockablePane(JALVORO.RVT.Events.DckPane.Id);
            // IsShown reads the pane's current state, so pressing the button twice restores the
            // original visibility.
            if (pane.IsShown())
                pane.Hide();
            else
                pane.Show();
            return Result.Succeeded;
        }

        //Executed when Revit starts
        internal static Result ExecuteOnStartup(UIControlledApplication ctrlApp, string title)
        {
            return Result.Succeeded;
        }

        static void RvtConnectionInit()
        {
            
        }

        public static string GetVersion()
        {
            return null;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
