using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;
using AutoAreaStorage.Properties;

namespace AutoAreaStorage
{
    public static class V2022DataStore
    {

        /// <summary>
        /// Compact output with no indentation keeps the stored string short.
        /// </summary>
        private static Formatting _formatting = Formatting.None;

        /// <summary>
        /// Stored values are read back by this field name, so renaming it hides data already saved.
        /// </summary>
        private static string _sheame_field_name = "JsonData";
        /// <summary>
        /// Once a schema with this GUID exists in a Revit session, its definition cannot change. A
        /// different field layout needs a new GUID.
        /// </summary>
        private static string _sheame_uid = "56da45b5-fc8a-43fc-8f03-9dc1fcc8cad4";
        private static string _sheame_doc = "Json String";
        private static string _sheame_vendor_id = "ExampleVendor";
        private static string _sheame_name_app_settings = "JsonStorage";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDictionary<string, string> GetData(Document doc, Element e)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDictionary<string, string> GetData(Transaction t, Document doc, Element e)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetData(Document doc, Element e, IDictionary<string, string> dic)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetData(Transaction t, Document doc, Element e, IDictionary<string, string> dic)
        {
           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Schema GetSchema()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ObjToStr<T>(T model)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static T StrToObj<T>(string str)
        {
            // Malformed text throws JsonReaderException, and the JSON literal null gives
            // default(T).
            return JsonConvert.DeserializeObject<T>(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StoreDataInWall(Wall wall, XYZ dataToStore)
        {
        }

     
    }
}
