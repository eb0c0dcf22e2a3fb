using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace TCADCATCOM.SL
{
    /// <summary>Queries of the Revit model that the suite's add-ins share.</summary>
    public static class RevitCoreService
    {
        /// <summary>
        /// The elements among the given ids that hold data of the named extensible-storage schema;
        /// none when no such schema is registered.
        /// </summary>
        public static IEnumerable<Element> GetRvtElementsEntensions(FilteredElementCollector collector, string schemaName, List<ElementId> elementIds)
        {
            Schema schema = Schema.ListSchemas().FirstOrDefault(s => s.SchemaName == schemaName);
            if (schema == null)
            {
                return Enumerable.Empty<Element>();
            }
            return collector.WherePasses(new ExtensibleStorageFilter(schema.GUID)).Where(e => elementIds.Contains(e.Id));
        }
    }
}
