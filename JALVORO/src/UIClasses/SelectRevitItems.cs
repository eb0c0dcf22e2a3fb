using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALVORO.UIClasses.PropItems;

namespace JALVORO.UIClasses
{
    /// <summary>
    /// Lets the user pick one element of a family in Revit's active document.
    /// </summary>
    public class SelectRevitItems
    {
        private readonly string _familyName;

        public SelectRevitItems(string familyName)
        {
            _familyName = familyName;
        }

        /// <summary>
        /// The running Revit application whose active document the pick is made in; the add-in's
        /// code that Revit hands the application to sets it.
        /// </summary>
        public static UIApplication UIApp { get; set; }

        /// <summary>
        /// The element picked, by its category and name; null when no document is open or the user
        /// cancels the pick.
        /// </summary>
        public PropItem SelectRevitItem()
        {
            UIDocument uiDocument = UIApp?.ActiveUIDocument;
            if (uiDocument == null)
            {
                return null;
            }

            try
            {
                Reference picked = uiDocument.Selection.PickObject(ObjectType.Element, new FamilyFilter(_familyName), _familyName);
                Element element = uiDocument.Document.GetElement(picked);
                return new PropItem(element.Category?.Name, element.Name);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Allows the instances of the family alone.
        /// </summary>
        private class FamilyFilter : ISelectionFilter
        {
            private readonly string _familyName;

            public FamilyFilter(string familyName)
            {
                _familyName = familyName;
            }

            public bool AllowElement(Element elem)
            {
                return elem is FamilyInstance instance && instance.Symbol?.FamilyName == _familyName;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
