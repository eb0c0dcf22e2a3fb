using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using CommonRevit.Helpers;

namespace AutoAreaStorage
{
    /// <summary>
    /// Every member is static and takes the document as a parameter, so nothing is kept between
    /// calls.
    /// </summary>
    public class StorageUtility
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DoesAnyStorageExist(Document doc)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetElementsWithAllSchemas(Document doc)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetElementsWithSchema(Document doc, Schema schema)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSchemaDetails(Schema schema)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<ElementId> ElementsWithStorage(Document doc, Schema schema)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string PrintElementInfo(ElementId id, Document document)
        {
            return null;
        }
    }
}
