/*
 * Saves a string-to-string dictionary on a Revit element as one JSON text in an extensible storage
 * entity, and reads it back. GetSchema supplies the schema for every read and write and builds it,
 * with a single public string field, only if its GUID is not yet registered. Overloads without a
 * Transaction open and commit their own, while those taking one rely on the caller's.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;

namespace AutoAreaStorage
{
    public static class V2022DataStore
    {

        /// <summary>
        /// Gives compact JSON with no indentation, so a dictionary holding key a with value 1 is
        /// stored as {"a":"1"}.
        /// </summary>
        private static Formatting _formatting = Formatting.None;

        private static string _schema_field_name = "JsonData";
        private static string _schema_uid = "56da45b5-fc8a-43fc-8f03-9dc1fcc8cad4";
        private static string _schema_doc = "Json String";
        private static string _schema_vendor_id = "ExampleVendor";
        private static string _schema_name = "JsonStorage";

        public static IDictionary<string, string> GetData(Document doc, Element e)
        {
            Entity entity = e.GetEntity(GetSchema());
            // An element that never had an entity of this schema set yields an invalid entity, so
            // null is returned instead of reading the field.
            if (!entity.IsValid())
                return null;
            return StrToObj<IDictionary<string, string>>(entity.Get<string>(_schema_field_name));
        }

        public static IDictionary<string, string> GetData(Transaction t, Document doc, Element e)
        {
            // Reading needs no transaction; the caller's one stays as it is.
            return GetData(doc, e);
        }

        public static void SetData(Document doc, Element e, IDictionary<string, string> dic)
        {
            using (Transaction t = new Transaction(doc, "Set Json Data"))
            {
                t.Start();
                SetData(t, doc, e, dic);
                t.Commit();
            }
        }

        /// <summary>
        /// Nothing here starts t, so the caller must already have a transaction open on doc,
        /// because Revit allows element changes only inside one.
        /// </summary>
        public static void SetData(Transaction t, Document doc, Element e, IDictionary<string, string> dic)
        {
            Entity entity = new Entity(GetSchema());
            entity.Set(_schema_field_name, ObjToStr(dic));
            // SetEntity replaces any entity of this schema already on the element, so the whole
            // dictionary is rewritten rather than merged.
            e.SetEntity(entity);
        }

        private static Schema GetSchema()
        {
            // Lookup returns the schema already registered under this GUID, so the builder below
            // runs only when none exists.
            Schema schema = Schema.Lookup(new Guid(_schema_uid));
            if (schema != null)
                return schema;
            SchemaBuilder builder = new SchemaBuilder(new Guid(_schema_uid));
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetVendorId(_schema_vendor_id);
            builder.SetSchemaName(_schema_name);
            builder.SetDocumentation(_schema_doc);
            builder.AddSimpleField(_schema_field_name, typeof(string)).SetDocumentation(_schema_doc);
            return builder.Finish();
        }

        private static string ObjToStr<T>(T model)
        {
            return JsonConvert.SerializeObject(model, _formatting);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T StrToObj<T>(string str)
        {
            return JsonConvert.DeserializeObject<T>(str);
        }

        public static void StoreDataInWall(Wall wall, XYZ dataToStore)
        {
            using (Transaction t = new Transaction(wall.Document, "Store Data In Wall"))
            {
                t.Start();
                // Uses the same schema and field as SetData, but opens its own transaction on the
                // wall's document and writes the point as JSON.
                Entity entity = new Entity(GetSchema());
                entity.Set(_schema_field_name, ObjToStr(dataToStore));
                wall.SetEntity(entity);
                t.Commit();
            }
        }

     
    }
}
