/*
 * Ribbon command that writes the catalog data held by the active document's non-type elements into
 * the mapping rules file. It calls the shared RvtReqestCmds singleton directly in the command's
 * own API context, without going through the external event.
 */
using System.Collections.Concurrent;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;

using TCADCATCOM.DL.Models.CalcSettings;

using CalcSysServices.Enums;
using RENTERIX.Common;
using TCADCATCOM.DL.Models;
using TCADCATCOM.Utils;

namespace RENTERIX.RVT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ExportProjElementsCmd : IExternalCommand, IExternalCommandAvailability
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The ribbon has no catalog chosen; the export takes the data the elements hold, whatever its catalog.
            RvtReqestCmds.Instance.ExportProjElementsCmd(commandData.Application.ActiveUIDocument, null);
            return Result.Succeeded;
        }

        /// <summary>
        /// Returns true for any state, so Revit keeps the button enabled whatever is selected.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
