using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace RENTERIX.RVT
{
    /// <summary>
    /// Holds the settings that describe one extensible storage schema and its single data field,
    /// used to keep catalog data inside Revit elements.
    /// </summary>
    public class RvtExtDataStore
    {
        private string schemaName;
        private string fieldName;
        private string fieldDoc;
        /// <summary>
        /// The schema GUID identifies the schema across documents, so elements written under one
        /// GUID are read back only through that same GUID.
        /// </summary>
        private Guid schemaUid;
        /// <summary>
        /// Read and write access levels control which add-ins may read or change the stored field.
        /// </summary>
        private AccessLevel readAccess;
        private AccessLevel writeAccess;
        private string vendorId;
        private string schemaDescription;

        public string SchemaName { get => schemaName; set => schemaName = value; }
        public string FieldName { get => fieldName; set => fieldName = value; }
        public string FieldDoc { get => fieldDoc; set => fieldDoc = value; }
        public Guid SchemaUid { get => schemaUid; set => schemaUid = value; }
        /// <summary>
        /// These two properties have no modifier, so they are private to this class.
        /// </summary>
        AccessLevel ReadAccess { get => readAccess; set => readAccess = value; }
        AccessLevel WriteAccess { get => writeAccess; set => writeAccess = value; }
        public string VendorId { get => vendorId; set => vendorId = value; }
        public string SchemaDescription { get => schemaDescription; set => schemaDescription = value; }

        public RvtExtDataStore
            (string uid = "47416513-1915-40A9-80CD-FA88F925B0E5",
            string schemaName = "ELLERIA_SCHEME_NAME",
            string fieldName = "ELLERIA_DATA_FIELD_NAME",
            string fieldDoc = "ELLERIA_DATA_FIELD_DOC",
            AccessLevel readAccess = AccessLevel.Public,
            AccessLevel writeAccess = AccessLevel.Public)
            {

        }

        /// <summary>
        /// Overloads save a string by element id, by element, or inside a transaction the caller
        /// passes in; each returns whether the save succeeded.
        /// </summary>
        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, int eId, string data)
        {
            return true;
        }

        /// <summary>
        /// Each array in the collection carries the data for one element, so many elements can be
        /// saved in one call.
        /// </summary>
        public bool SaveDataColl(Autodesk.Revit.DB.Document rvtDoc, List<object[]> dataColl)
        {
            return true;
        }

        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Element e, string data)
        {
            return true;
        }

        public bool SaveData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Transaction t, Autodesk.Revit.DB.Element e, string data)
        {
            return true;
        }

        /// <summary>
        /// Returns null when there is nothing to return. The outOfTransaction flag marks a read
        /// made while no transaction is open.
        /// </summary>
        public string GetData(Autodesk.Revit.DB.Document rvtDoc, Autodesk.Revit.DB.Element e, bool outOfTransaction = false)
        {
            return null;
        }

        private string _getData(Schema schema, Autodesk.Revit.DB.Element e)
        {
            return null;
        }

        private void _isElementNullException(Autodesk.Revit.DB.Element e)
        {

        }

        /// <summary>
        /// Reuses the schema when it is already registered, else builds it from the settings above.
        /// </summary>
        private Schema _getOrCreateSchema()
        {
            return null;
        }

        public void CopyElements(Autodesk.Revit.DB.View sourceView,
            List<Autodesk.Revit.DB.ElementId> elementsToCopy,
            Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View currentView)
        {

        }
    }
}
