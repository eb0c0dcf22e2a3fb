/*
 * Keeps three shared RvtSchemaDataStore descriptors with public read and write access. Two are
 * built from PrevDataStoreDetails constants and one from Properties.Names. The static constructor
 * creates all three once, before any static member of RvtElementData is first used.
 */
using System;
using System.Runtime.CompilerServices;
using AutoAreaStorage.DataStore;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AutoAreaStorage
{
    public class RvtElementData
    {
        public static RvtSchemaDataStore DataStoreVer1;
        public static RvtSchemaDataStore DataStoreVer1_2;
        public static RvtSchemaDataStore DataStoreVer2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetElementsWithAllSchemas(Document doc)
        {
            return null;
        }

        static RvtElementData()
        {
            // new Guid throws FormatException on a malformed string. Any exception in this static
            // constructor surfaces as a TypeInitializationException on every later use of the
            // class.
            RvtElementData.DataStoreVer1 =
                new RvtSchemaDataStore(new Guid(PrevDataStoreDetails.mtRevitAAreaSchemeGuid),
                    PrevDataStoreDetails.mtRevitAAreaSchemeName, PrevDataStoreDetails.mtRevitAAreaInfoFieldName,
                    PrevDataStoreDetails.mtRevitAAreaInfoFieldNameDoc,
                    AccessLevel.Public, AccessLevel.Public);

             // Here the scheme name fills both the second and the third argument, and the app GUID
             // fills the fourth.
             RvtElementData.DataStoreVer1_2 =
                new RvtSchemaDataStore(new Guid(PrevDataStoreDetails.mtRevitAAreaSchemeGuid1_2), PrevDataStoreDetails.mtRevitAAreaSchemeName1_2, PrevDataStoreDetails.mtRevitAAreaSchemeName1_2,
                PrevDataStoreDetails.mtRevitAAreaAppGuid,
                AccessLevel.Public, AccessLevel.Public);
            RvtElementData.DataStoreVer2 =
                new RvtSchemaDataStore(new Guid(Properties.Names.SchemaBuilderGuid),
                    Properties.Names.ApplicationGuid, Properties.Names.SchemaName, Properties.Names.SchemaDocumentation,
                    AccessLevel.Public, AccessLevel.Public);
        }
    }
}
