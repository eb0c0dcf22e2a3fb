/*
 * Collects the add-in's fixed strings in one static class: identifiers in GUID form, the locations
 * of the catalog data and its metadata, ribbon tab and panel names, data paths, storage schema
 * names and a colour. Each member is a const, so other assemblies compile its value into their own
 * code.
 */
using Newtonsoft.Json;

namespace RENTERIX
{
    public static class SD
    {
        public const string APP_UID = "0bfc3af6-707a-447c-8aea-cd41573aa707";
        public const string DOCK_PANE_ID = "2416EC2B-44FD-4C6F-8BBD-AD8B45C779C8";

        public const string APP_UPDATE_CAT_URI_DATA = "https://zentalio.example/apps/revit_elvadex/catalogs/elvadex.tcat";
        public const string APP_UPDATE_CAT_URI_METADATA = "https://zentalio.example/apps/revit_elvadex/catalogs/RVT_ELVADEX_META.json";

        public const string APP_RIBBON_NAME = "ELVADEX";
        public const string APP_RIBBON_PANEL1_NAME = "Common Elvadex";
        public const string APP_RIBBON_PANEL2_NAME = "Catalog Elvadex";
        public const string APP_RIBBON_PANEL3_NAME = "CatalogExportSelected";
        public const string RVT_SHARED_PARAM_GROUP_NAME = "ELVADEX";

        public const string APP_DATA_DIR_NAME = "APP_DATA";
        /// <summary>
        /// The catalog folder sits inside the APP_DATA folder; these paths are relative and use
        /// backslashes.
        /// </summary>
        public const string APP_CATALOG_DIR_NAME = "APP_DATA\\catalogs";
        public const string MAIN_PANEL_TITLE = "ELVADEX";

        public const string APP_UNITS_RVT_CATALOG_PATH = "APP_DATA\\umapper.json";
        /// <summary>
        /// Both names hold the same path.
        /// </summary>
        public const string APP_UNITS_RVT_CATALOG_PATH_R = "APP_DATA\\umapper.json";
        /// <summary>
        /// Unlike the data paths above, this path is absolute and ends with a separator.
        /// </summary>
        public const string HELP_CONTENT_PATH = "C:\\ProgramData\\Autodesk\\ApplicationPlugins\\RENTERIX.bundle\\Contents\\";

        public const string RVT_VENDOR_ID = "ELLERIA";
        public const string RVT_DATA_STORE_UID = "47416513-1915-40A9-80CD-FA88F925B0E5";
        public const string RVT_DATA_SCHEMA_NAME = "ELLERIA_SCHEME_NAME";
        public const string RVT_DATA_FIELD_NAME = "ELLERIA_DATA_FIELD_NAME";
        public const string RVT_DATA_FIELD_DOC = "ELLERIA_DATA_FIELD_DOC";
        public const string RVT_DATA_SCHEMA_DESC = "ELLERIA_CATALOG";

        /// <summary>
        /// The leading FF is the alpha byte in #AARRGGBB order, so the black is fully opaque.
        /// </summary>
        public const string HEXADECIMAL_BLACK_COLOR = "#FF000000";

    }
}
