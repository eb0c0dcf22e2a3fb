/*
 * Offers two static entry points on a Revit Document: one returns a string-to-string dictionary
 * and the other takes such a dictionary. It also holds a SchemaWrapper in a static field.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AutoAreaStorage
{
    using System.Runtime.CompilerServices;
    using AutoAreaStorage.Tools;
    public static class StoreData
    {
        private static SchemaWrapper m_SchemaWrapper;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetSchemaDictionary(Document document)
        {
           return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateNewSchemaOrEditExisting(Document document, Dictionary<string, string> data)
        {
        }
    }
}
