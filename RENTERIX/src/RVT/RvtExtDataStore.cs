/*
 * Reads and writes one string per Revit element through extensible storage, using a schema with a
 * single string field identified by a GUID. The constructor fixes the schema's GUID, names and
 * access levels. The schema itself is registered the first time a write needs it, and reads can
 * skip registration. Writes come in three forms: one element in its own transaction, a batch in
 * one shared transaction, and a core overload that needs a transaction the caller has already
 * started. It also wraps view-to-view element copying in a named transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace RENTERIX.RVT
{
    public class RvtExtDataStore
    {
        private string schemaName;
        private string fieldName;
        private string fieldDoc;
        private Guid schemaUid;
        private AccessLevel readAccess;
        private AccessLevel writeAccess;
        private string vendorId;
        private string schemaDescription;

        public string SchemaName { get => schemaName; set => schemaName = value; }
        public string FieldName { get => fieldName; set => fieldName = value; }
        public string FieldDoc { get => fieldDoc; set => fieldDoc = value; }
        public Guid SchemaUid { get => schemaUid; set => schemaUid = value; }
        /// <summary>
        /// These two are not public, so the access levels can only be set through the constructor.
        /// </summary>
        AccessLevel ReadAccess { get => readAccess; set => readAccess = value; }
        AccessLevel WriteAccess { get => writeAccess; set => writeAccess = value; }
        public string VendorId { get => vendorId; set => vendorId = value; }
        public string SchemaDescription { get => schemaDescription; set => schemaDescription = value; }

        /// <summary>
        /// Every default comes from SD, so all default-built instances share one schema GUID. new
        /// Guid throws FormatException if uid is not in a GUID format.
        /// </summary>
        public RvtExtDataStore
            (string uid = SD.RVT_DATA_STORE_UID,
            string schemaName = SD.RVT_DATA_SCHEMA_NAME,
            string fieldName = SD.RVT_DATA_FIELD_NAME,
            string fieldDoc = SD.RVT_DATA_FIELD_DOC,
            AccessLevel readAccess = AccessLevel.Public,
            AccessLevel writeAccess = AccessLevel.Public)
            {
            this.schemaUid = new Guid(uid);
            this.schemaName = schemaName;
            this.fieldName = fieldName;
            this.fieldDoc = fieldDoc;
            this.readAccess = readAccess;
            this.writeAccess = writeAccess;
            this.vendorId = SD.RVT_VENDOR_ID;
            this.schemaDescription = SD.RVT_DATA_SCHEMA_DESC;
        }

        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, int eId, string data)
        {
            // Looks up the element by integer id and delegates to the element overload. An id with
            // no element reaches _isElementNullException and throws ArgumentNullException.
            return SaveData(rvtDoc, rvtDoc.GetElement(new Autodesk.Revit.DB.ElementId(eId)), data);
        }

        public bool SaveDataColl(Autodesk.Revit.DB.Document rvtDoc, List<object[]> dataColl)
        {
            // Each array: the element, then its string.
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(rvtDoc, SchemaDescription))
            {
                // One transaction covers the whole batch, so writing 200 elements makes a single
                // undo entry named after SchemaDescription, not 200 entries.
                t.Start();
                foreach (object[] data in dataColl)
                {
                    // If any item throws, for example on a null element, the using block disposes
                    // the started transaction without Commit, which rolls back the items already
                    // written.
                    SaveData(rvtDoc, t, (Autodesk.Revit.DB.Element)data[0], (string)data[1]);
                }
                t.Commit();
            }
            return true;
        }

        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Element e, string data)
        {
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(rvtDoc, SchemaDescription))
            {
                t.Start();
                SaveData(rvtDoc, t, e, data);
                t.Commit();
            }
            return true;
        }

        /// <summary>
        /// Needs a transaction the caller has already started on rvtDoc; this overload starts none.
        /// SetEntity replaces any earlier entity of this schema on the element, so the stored
        /// string is overwritten, not appended to.
        /// </summary>
        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Transaction t, Autodesk.Revit.DB.Element e, string data)
        {
            _isElementNullException(e);
            Schema schema = _getOrCreateSchema();
            Entity entity = new Entity(schema);
            entity.Set(schema.GetField(FieldName), data);
            e.SetEntity(entity);
            return true;
        }

        public string GetData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Element e, bool outOfTransaction = false)
        {
            _isElementNullException(e);
            // Out of a transaction the schema is only looked up: an element of an unknown schema holds nothing.
            Schema schema = outOfTransaction ? Schema.Lookup(SchemaUid) : _getOrCreateSchema();
            return schema == null ? null : _getData(schema, e);
        }

        private string _getData(Schema schema, Autodesk.Revit.DB.Element e)
        {
            Entity entity = e.GetEntity(schema);
            // IsValid is false when the element carries no entity of this schema, which gives null
            // rather than an exception.
            return entity.IsValid() ? entity.Get<string>(schema.GetField(FieldName)) : null;
        }

        private void _isElementNullException(Autodesk.Revit.DB.Element e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }
        }

        private Schema _getOrCreateSchema()
        {
            // Lookup works by GUID across the Revit session, so once the schema is registered
            // every later call reuses it and the builder below does not run again.
            Schema schema = Schema.Lookup(SchemaUid);
            if (schema != null)
            {
                return schema;
            }
            SchemaBuilder schemaBuilder = new SchemaBuilder(SchemaUid);
            schemaBuilder.SetReadAccessLevel(ReadAccess);
            schemaBuilder.SetWriteAccessLevel(WriteAccess);
            schemaBuilder.SetVendorId(VendorId);
            schemaBuilder.SetSchemaName(SchemaName);
            schemaBuilder.SetDocumentation(SchemaDescription);
            // The only field is a string, so Entity.Set and Get<string> in this class must keep
            // that type.
            schemaBuilder.AddSimpleField(FieldName, typeof(string)).SetDocumentation(FieldDoc);
            return schemaBuilder.Finish();
        }

        public void CopyElements(Autodesk.Revit.DB.View sourceView,
            List<Autodesk.Revit.DB.ElementId> elementsToCopy,
            Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View currentView)
        {
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, SchemaDescription))
            {
                t.Start();
                // Uses Transform.Identity, so the copies land at the same coordinates in
                // currentView as the originals have in sourceView.
                Autodesk.Revit.DB.ElementTransformUtils.CopyElements(sourceView, elementsToCopy, currentView,
                    Autodesk.Revit.DB.Transform.Identity, new Autodesk.Revit.DB.CopyPasteOptions());
                t.Commit();
            }
        }
    }
}
