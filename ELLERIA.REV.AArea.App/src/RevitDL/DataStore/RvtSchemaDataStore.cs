/*
 * Keeps one string per Revit element in extensible storage, under a schema found by SchemaUid and
 * built on first use from this instance's name, access, field and application GUID settings. The
 * int overloads turn an id into an element and pass it to the Element overloads. Each write,
 * delete and read runs inside its own transaction on the given document. Two further helpers read
 * and set an Area's number directly.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Linq;
using ELLERIA.REV.AArea.App.Services;

namespace ELLERIA.REV.AArea.App.RevitDL.DataStore
{
    [Serializable]
    public class RvtSchemaDataStore
    {
        public string SchemaName { get; set; }
        public string FieldName { get; set; }
        public string FieldDoc { get; set; }
        public Guid SchemaUid { get; set; }
        /// <summary>
        /// Private, so only the constructors set the access levels, and they take effect only if
        /// this instance is the one that first builds the schema.
        /// </summary>
        AccessLevel ReadAccess { get; set; }
        AccessLevel WriteAccess { get; set; }

        public string VendorId = "ZallaNex";
        /// <summary>
        /// Becomes the schema's documentation when GetOrCreateSchema builds it.
        /// </summary>
        public string SchemaDescription = "Data storage";

        public RvtSchemaDataStore() { }

        public RvtSchemaDataStore(Guid uid, string schemaName, string fieldName, string fieldDoc, AccessLevel readAccess = AccessLevel.Public, AccessLevel writeAccess = AccessLevel.Public)
        {
            SchemaUid = uid; SchemaName = schemaName; FieldName = fieldName; FieldDoc = fieldDoc;
            ReadAccess = readAccess; WriteAccess = writeAccess;
        }

        /// <summary>
        /// Uses the default name, field and documentation with public access, so instances made
        /// this way differ only by GUID.
        /// </summary>
        public RvtSchemaDataStore(Guid uid) : this(uid, "DynamicProperties", "DynamicProperties", "Data", AccessLevel.Public, AccessLevel.Public) { }

        public bool SaveData(Document rvtDoc, int eId, string data)
        {
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId);            
            return SaveData(rvtDoc, elm, data);
        }

        /// <summary>
        /// Renames an Area in its own transaction. Returns true only when the commit reports
        /// Committed, and false for ids that are missing or are not Areas.
        /// </summary>
        public bool SaveAreaNumberTA(Document rvtDoc, int eId, string areaNum)
        {
            bool ret = false;
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId) as Area;
            if(elm != null)
            {
                using (Transaction tStore = new Transaction(rvtDoc))
                {
                    tStore.Start("ELLERIA_REV_AArea_Rename:" + areaNum);
                    elm.Number = areaNum;
                    var status = tStore.Commit();
                    if(status == TransactionStatus.Committed)
                    {
                        ret = true;
                    }
                }
            }            
            return ret;
        }

        /// <summary>
        /// Writes data into the single string field. Setting a new entity replaces any entity of
        /// the same schema already on the element. Returns false only for a null element.
        /// </summary>
        public bool SaveData(Document rvtDoc, Element e, string data)
        {
            if (e == null) { return false; }

            using (Transaction tStore = new Transaction(rvtDoc))
            {
                tStore.Start("Adding storage schema[" + SchemaName + "]:" + e.Name);

                // Building the schema here means the first save in a session also registers it.
                var schema = GetOrCreateSchema();

                var entity = new Entity(schema);
                entity.Set(schema.GetField(FieldName), data);

                e.SetEntity(entity);

                tStore.Commit();
            }
            return true;
        }

        public bool RemoveData(Document rvtDoc, int eId)
        {
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId);
            return RemoveData(rvtDoc, elm);
        }

        /// <summary>
        /// Uses Lookup rather than GetOrCreateSchema, so a schema that was never registered returns
        /// false instead of being created just to delete nothing.
        /// </summary>
        public bool RemoveData(Document rvtDoc, Element e)
        {
            var schema = Schema.Lookup(SchemaUid);

            if (schema == null || e == null) { return false; }

            using (Transaction tStore = new Transaction(rvtDoc))
            {
                tStore.Start("Removing storage schema[" + SchemaName + "]:" + e.Name);
                e.DeleteEntity(schema);
                tStore.Commit();
            }
            return true;
        }

        public string GetData(Document rvtDoc, int eId)
        {
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId);
            return GetData(rvtDoc, elm);
        }

        /// <summary>
        /// Returns an empty string, not null, when the id does not resolve to an Area.
        /// </summary>
        public string GetAreaNamber(Document rvtDoc, int eId)
        {
            string ret = string.Empty;
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId) as Area;
            if (elm != null)
            {
                ret = elm.Number;
            }
            return ret;
        }

        public string GetDataFix1(Document rvtDoc, int eId, string appUid)
        {
            var ElmId = new ElementId(eId);
            var elm = rvtDoc.GetElement(ElmId);
            return GetDataFix1(rvtDoc, (elm), appUid);
        }

        /// <summary>
        /// Reads the same way as GetData, but a schema built here carries appUid as its application
        /// GUID. appUid must parse as a Guid, or the Guid constructor throws. A schema that is
        /// already registered is returned as is, and appUid is ignored.
        /// </summary>
        public string GetDataFix1(Document rvtDoc, Element e, string appUid)
        {
            string ret = null;
            var schema = GetOrCreateSchema(appUid);
            using (Transaction tStore = new Transaction(rvtDoc))
            {
                tStore.Start("Getting storage schema[" + SchemaName + "]:" + e.Name);
                var entity = e.GetEntity(schema);
                // Returning here leaves the using block with the transaction started but not
                // committed. An element without this entity yields null.
                if (entity == null || !entity.IsValid()) { return ret;}

                try
                {
                    ret = entity.Get<string>(schema.GetField(FieldName));
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Error(ex.Message);
                }
                
                tStore.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Reads the stored string. Returns null when the element has no valid entity or the read
        /// throws; a failed read is logged and the transaction still commits.
        /// </summary>
        public string GetData(Document rvtDoc, Element e)
        {
            string ret = null;
            var schema = GetOrCreateSchema();
            using (Transaction tStore = new Transaction(rvtDoc))
            {
                tStore.Start("Getting storage schema[" + SchemaName + "]:" + e.Name);
                var entity = e.GetEntity(schema);
                if (entity == null || !entity.IsValid()) { return ret; }

                try
                {
                    ret = entity.Get<string>(schema.GetField(FieldName));
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Error(ex.Message);
                }

                tStore.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Lookup finds any schema with this GUID already registered in the session, so the name,
        /// access levels and field set below take effect only the first time.
        /// </summary>
        public Schema GetOrCreateSchema(string appUid)
        {
            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(SchemaUid);
            if (schema != null) { return schema; }

            SchemaBuilder builder = new SchemaBuilder(SchemaUid);
            builder.SetSchemaName(SchemaName);
            builder.SetReadAccessLevel(ReadAccess);
            builder.SetWriteAccessLevel(WriteAccess);
            builder.SetDocumentation(SchemaDescription);
            builder.SetApplicationGUID(new Guid(appUid));
            // A single string field. Every reader and writer fetches it by FieldName, so FieldName
            // must match the field in the registered schema.
            builder.AddSimpleField(FieldName, typeof(string)).SetDocumentation(FieldDoc);

            schema = builder.Finish();
            return schema;
        }

        public Schema GetOrCreateSchema()
        {
            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(SchemaUid);
            if (schema != null) { return schema; }

            SchemaBuilder builder = new SchemaBuilder(SchemaUid);
            builder.SetSchemaName(SchemaName);
            builder.SetReadAccessLevel(ReadAccess);
            builder.SetWriteAccessLevel(WriteAccess);
            builder.SetDocumentation(SchemaDescription);
            // Differs from the overload above only in taking the application GUID from
            // Constants.ProGuid.
            builder.SetApplicationGUID(new Guid(Constants.ProGuid));
            builder.AddSimpleField(FieldName, typeof(string)).SetDocumentation(FieldDoc);

            schema = builder.Finish();
            return schema;
        }

        /// <summary>
        /// True only when the schema is registered and the element holds a valid entity of it.
        /// Never creates the schema.
        /// </summary>
        public bool IsSchemeExist(Element e)
        {
            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(SchemaUid);
            if (schema == null) { return false; }

            var entity = e.GetEntity(schema);
            if (entity == null || !entity.IsValid())  { return false; }

            return true;
        }

    }//end of class
}
