using System;
using System.Collections.Generic;
using AutoAreaStorage;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Xunit;

namespace Suite.Tests.Parts
{
    public class AutoAreaStorageTests
    {
        /// <summary>
        /// Must equal the schema GUID the store registers, since Schema.Lookup finds the schema
        /// only by this value.
        /// </summary>
        private static readonly Guid JsonSchemaGuid = new Guid("56da45b5-fc8a-43fc-8f03-9dc1fcc8cad4");

        [Fact]
        public void SetData_KeepsJsonInJsonDataField_AndGetDataReadsItBack()
        {
            var doc = new Document();
            // Two walls are written so the second write runs against the schema the first write
            // already registered.
            Wall a = doc.AddElement(new Wall()), b = doc.AddElement(new Wall());
            V2022DataStore.SetData(doc, a, new Dictionary<string, string> { ["Area"] = "12.5" });
            V2022DataStore.SetData(doc, b, new Dictionary<string, string> { ["Area"] = "7" });

            Schema schema = Schema.Lookup(JsonSchemaGuid);
            Assert.Equal("JsonStorage", schema.SchemaName);
            Assert.Equal("{\"Area\":\"12.5\"}", a.GetEntity(schema).Get<string>("JsonData"));
            Assert.Equal("7", V2022DataStore.GetData(doc, b)["Area"]);
            // SetData without a caller's transaction opens and closes its own, so the document is
            // left unmodifiable.
            Assert.False(doc.IsModifiable);
            // A wall that was never written gives null, not an empty dictionary.
            Assert.Null(V2022DataStore.GetData(doc, doc.AddElement(new Wall())));
        }

        [Fact]
        public void SetData_WithCallersTransaction_WritesInsideItAndOpensNone()
        {
            var doc = new Document();
            Wall wall = doc.AddElement(new Wall());
            var t = new Transaction(doc, "caller");
            // The transaction is not started yet, so even an empty write must throw rather than
            // open a transaction of its own.
            Assert.Throws<Autodesk.Revit.Exceptions.ModificationOutsideTransactionException>(
                () => V2022DataStore.SetData(t, doc, wall, new Dictionary<string, string>()));

            t.Start();
            V2022DataStore.SetData(t, doc, wall, new Dictionary<string, string> { ["k"] = "v" });
            Assert.Equal("v", V2022DataStore.GetData(t, doc, wall)["k"]);
            Assert.Equal(TransactionStatus.Committed, t.Commit());
        }

        [Fact]
        public void StoreDataInWall_KeepsThePointAsJson()
        {
            var doc = new Document();
            Wall wall = doc.AddElement(new Wall());
            V2022DataStore.StoreDataInWall(wall, new XYZ(1, 2.5, 0));
            IDictionary<string, string> data = V2022DataStore.GetData(doc, wall);
            // Whole coordinates are kept with one decimal place, so 1 is read back as "1.0".
            Assert.Equal(new[] { "1.0", "2.5", "0.0" }, new[] { data["X"], data["Y"], data["Z"] });
        }

        [Fact]
        public void StorageUtility_ReportsElementsAndSchemaDetails()
        {
            var doc = new Document();
            Wall plain = doc.AddElement(new Wall { Name = "plain" });
            // Before any write the document holds no storage at all.
            Assert.False(StorageUtility.DoesAnyStorageExist(doc));

            Wall stored = doc.AddElement(new Wall { Name = "stored" });
            V2022DataStore.SetData(doc, stored, new Dictionary<string, string>());
            Schema schema = Schema.Lookup(JsonSchemaGuid);

            Assert.True(StorageUtility.DoesAnyStorageExist(doc));
            string report = StorageUtility.GetElementsWithSchema(doc, schema);
            Assert.Contains("Id: " + stored.Id + ", Name: stored", report);
            Assert.DoesNotContain("plain", report);
            // The report for every schema must contain the report for this one schema.
            Assert.Contains(report, StorageUtility.GetElementsWithAllSchemas(doc));
            Assert.Contains("Field: JsonData (String) Json String", StorageUtility.GetSchemaDetails(schema));
        }
    }
}
