// Stand-in of the host program (Revit) API: copying elements between views, with the data they hold.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Transform
    {
        public static Transform Identity => new Transform();
    }

    public class CopyPasteOptions
    {
    }

    public static class ElementTransformUtils
    {
        /// <summary>
        /// Copies the elements of the source view into the destination view's document; view-owned
        /// copies belong to the destination view. The transform is not applied (the stand-in has no geometry).
        /// </summary>
        public static ICollection<ElementId> CopyElements(View sourceView, ICollection<ElementId> elementsToCopy, View destinationView, Transform additionalTransform, CopyPasteOptions options)
        {
            Document target = destinationView.Document;
            target.CheckModifiable();
            List<ElementId> copied = new List<ElementId>();
            foreach (ElementId id in elementsToCopy)
            {
                Element copy = sourceView.Document.GetElement(id).Clone();
                if (copy.OwnerViewId != ElementId.InvalidElementId)
                    copy.OwnerViewId = destinationView.Id;
                copied.Add(target.AddElement(copy).Id);
            }
            return copied;
        }
    }
}
