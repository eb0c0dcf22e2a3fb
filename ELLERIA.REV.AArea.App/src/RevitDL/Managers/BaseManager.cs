/*
 * Base for managers that need the active Revit UI document, its model document and the area
 * browser view model. All three are captured once at construction and are read-only afterwards.
 */
#region Namespaces
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ELLERIA.REV.AArea.App.Revit;
using ELLERIA.REV.AArea.App.ViewModels;
#endregion Namespaces

namespace ELLERIA.REV.AArea.App.RevitDL.Managers
{

 
    public class BaseManager
    {
        #region Properties
        public UIDocument Uidoc { get; private set; }
        public Document Doc { get; private set; }
        public AAreaBrowserVM Browser { get; private set; }

        #endregion Properties

        #region Constructor
        public BaseManager(  UIDocument uidoc,AAreaBrowserVM browser)
        {
            Uidoc = uidoc;
            // Doc is taken from uidoc, so uidoc must not be null, and Doc always matches Uidoc's
            // model.
            Doc = uidoc.Document;
            Browser = browser;
        }
        #endregion Constructor
    }
}
