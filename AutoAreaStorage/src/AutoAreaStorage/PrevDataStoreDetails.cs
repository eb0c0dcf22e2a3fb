/*
 * Holds the GUID strings, schema names and field names that RvtElementData passes to its
 * DataStoreVer1 and DataStoreVer1_2 stores, along with a map name and a floor key.
 */
using System.Runtime.CompilerServices;

namespace AutoAreaStorage
{
    internal class PrevDataStoreDetails
    {
        /// <summary>
        /// The 1_2 pair builds DataStoreVer1_2, and the unsuffixed pair with the two field names
        /// builds DataStoreVer1.
        /// </summary>
        internal const string mtRevitAAreaSchemeGuid1_2 = "d764bfc3-264b-4b4d-8059-3f2abd4f452e";
        internal const string mtRevitAAreaSchemeName1_2 = "ELLERIA_REV_AArea";
        internal const string mtRevitAAreaSchemeGuid = "46BCE8F5-9734-4BDD-BE90-421CB531DB41";
        internal const string mtRevitAAreaSchemeName = "MtRevitAArea";
        internal const string mtRevitAAreaAppGuid = "250a1c44-bec7-4f09-ad28-eccaf99ffeb0";
        internal const string mtRevitAAreaMapName = "MtRevitAAreaMap";
        internal const string mtRevitAAreaInfoFieldName = "MtRevitAAreaInfo";
        internal const string mtRevitAAreaInfoFieldNameDoc = "MtRevitAAreaDocumentation";
        internal const string mtRevitFloorKeyIsDepended = "IS_DEPENDED";

    }
}
