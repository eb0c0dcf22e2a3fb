// Stand-in of the host program (Revit) API: levels and bounding boxes (named in signatures only).
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
    }

    public class BoundingBoxXYZ
    {
    }
}
