// Stand-in of the host program (Revit) API: the base of element filters (FilteredElementCollector.WherePasses).
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }
}
