/*
 * Forwards Revit's external command to the same-named RENTERIX command and reports the button as
 * available in every context.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.CompilerServices;

namespace JALVORO.RVT.Commands
{
    /// <summary>
    /// Manual transaction mode means any model change must open its own Transaction.
    /// </summary>
    [
        Regeneration(RegenerationOption.Manual),
        Transaction(TransactionMode.Manual)
    ]
    public class ShowHideMainAppPanelCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Shows or hides the pane that HostApp registers at start, as the ribbon's command does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // message is passed by ref, so any text the delegate sets reaches Revit.
            return new RENTERIX.RVT.Commands.ShowHideMainAppPanelCmd().Execute(commandData, ref message, elements);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Always available, whatever document state or selected categories.
            return true;
        }
    }
}
