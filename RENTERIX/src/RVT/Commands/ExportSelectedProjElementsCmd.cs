/*
 * Ribbon command that writes the catalog data of the currently selected elements into the mapping
 * rules file. The shared RvtReqestCmds singleton does the work, and it warns and stops when
 * nothing is selected.
 */
using System.Collections.Concurrent;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;

using TCADCATCOM.Utils;
using TCADCATCOM.DL.Models;

using TCADCATCOM.WinUI.Services;

using CalcSysServices.Enums;
using TCADCATCOM.DL.Models.CalcSettings;
using RENTERIX.Common;

namespace RENTERIX.RVT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ExportSelectedProjElementsCmd : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Returns Succeeded even when the selection was empty and only the warning was shown.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            RvtReqestCmds.Instance.ExportSelectedElements(commandData.Application.ActiveUIDocument);
            return Result.Succeeded;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
