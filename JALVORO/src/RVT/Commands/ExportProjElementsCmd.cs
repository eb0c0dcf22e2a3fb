/*
 * Revit external command that hands its run to the RENTERIX command of the same name. It passes
 * the command data, message reference and element set through unchanged and returns that command's
 * result. It reports itself as available in every context.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.CompilerServices;

namespace JALVORO.RVT.Commands
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around the command. The forwarded
    /// command must start its own before it changes the model.
    /// </summary>
    [
        Regeneration(RegenerationOption.Manual),
        Transaction(TransactionMode.Manual)
    ]
    public class ExportProjElementsCmd : IExternalCommand, IExternalCommandAvailability
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The ribbon runs the add-in's other half of this command; this one does the same.
            return new RENTERIX.RVT.Commands.ExportProjElementsCmd().Execute(commandData, ref message, elements);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Always true, so Revit enables the command even with no document open or nothing
            // selected.
            return true;
        }
    }
}
