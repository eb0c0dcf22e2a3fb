using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.CompilerServices;

namespace JALVORO.RVT.Commands
{
    [
        Regeneration(RegenerationOption.Manual),
        Transaction(TransactionMode.Manual)
    ]
    public class ShowHideMainAppPanelCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Ribbon invocation does nothing; the pane is registered at start by HostApp.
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
    }
}
