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
    public class UpdateCatalogCmd : IExternalCommand, IExternalCommandAvailability
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Result.Failed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
