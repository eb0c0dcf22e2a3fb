// Stand-in of the host program (Revit) API: the filter of elements that hold a schema's entity.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class ExtensibleStorageFilter : ElementFilter
    {
        private readonly Guid _schemaGuid;

        public ExtensibleStorageFilter(Guid schemaGuid) { _schemaGuid = schemaGuid; }

        public override bool PassesFilter(Element element) => element.GetEntitySchemaGuids().Contains(_schemaGuid);
    }
}
