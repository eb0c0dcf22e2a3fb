/*
 * Declares a single operation that clears a Revit parameter's data within a UI document.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace CommonRevit.RevitAccess
{
    public interface IRvtSPSrv
    {
        void ClearParameterData(UIDocument uidoc, Parameter param);
    }
}
