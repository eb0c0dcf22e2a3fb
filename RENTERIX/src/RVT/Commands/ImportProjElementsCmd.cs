using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RENTERIX.RVT.Commands
{
    /// <summary>
    /// Manual transaction mode: changes must run inside a transaction this command opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ImportProjElementsCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Imports catalog data into the project's elements.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // A command runs where the model may change, so the request's work is done here, with no arguments.
            RvtReqestCmds.Instance.ImportCatData(commandData.Application, new RvtRequestHandler());
            return Result.Succeeded;
        }

        /// <summary>
        /// Always true, so the button is enabled in every context.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
