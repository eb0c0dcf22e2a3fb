/*
 * Reports which elements of a Revit document carry extensible storage data. It walks every schema
 * loaded in the session and collects the ids of elements that pass an ExtensibleStorageFilter for
 * that schema's GUID. DoesAnyStorageExist stops at the first schema with a match. The string
 * methods build plain-text reports: one header line per schema, then one line per element.
 * GetSchemaDetails describes only a schema's own definition and needs no document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AutoAreaStorage
{
    /// <summary>
    /// Every member is static and takes the document as a parameter, so nothing is kept between
    /// calls.
    /// </summary>
    public class StorageUtility
    {
        public static bool DoesAnyStorageExist(Document doc)
        {
            // Schemas in the session may have no data in this document; those give an empty list
            // and the loop moves on.
            foreach (Schema schema in Schema.ListSchemas())
            {
                if (ElementsWithStorage(doc, schema).Count > 0)
                    return true;
            }
            return false;
        }

        public static string GetElementsWithAllSchemas(Document doc)
        {
            StringBuilder sb = new StringBuilder();
            // Each schema adds its header even when no element uses it, so the report lists every
            // loaded schema.
            foreach (Schema schema in Schema.ListSchemas())
                sb.Append(GetElementsWithSchema(doc, schema));
            return sb.ToString();
        }

        public static string GetElementsWithSchema(Document doc, Schema schema)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Schema: " + schema.SchemaName + " (" + schema.GUID + ")");
            foreach (ElementId id in ElementsWithStorage(doc, schema))
                sb.AppendLine(PrintElementInfo(id, doc));
            return sb.ToString();
        }

        public static string GetSchemaDetails(Schema schema)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Schema: " + schema.SchemaName);
            sb.AppendLine("GUID: " + schema.GUID);
            sb.AppendLine("Vendor: " + schema.VendorId);
            sb.AppendLine("Documentation: " + schema.Documentation);
            sb.AppendLine("Read access: " + schema.ReadAccessLevel + ", write access: " + schema.WriteAccessLevel);
            foreach (Field field in schema.ListFields())
                sb.AppendLine("Field: " + field.FieldName + " (" + field.ValueType.Name + ") " + field.Documentation);
            return sb.ToString();
        }

        private static List<ElementId> ElementsWithStorage(Document doc, Schema schema)
        {
            return new FilteredElementCollector(doc).WherePasses(new ExtensibleStorageFilter(schema.GUID)).ToElementIds().ToList();
        }

        private static string PrintElementInfo(ElementId id, Document document)
        {
            Element e = document.GetElement(id);
            // A null Category gives null through ?., and string concatenation turns that into
            // empty text instead of throwing.
            return "Id: " + id + ", Name: " + e.Name + ", Category: " + e.Category?.Name + ", Class: " + e.GetType().Name;
        }
    }
}
