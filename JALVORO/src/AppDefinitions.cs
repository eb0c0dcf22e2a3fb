/*
 * Holds the add-in's fixed identifiers, ribbon and panel captions, web catalog addresses and
 * relative data paths as compile-time constants. Being const, each value is copied into every
 * assembly that references it when that assembly is compiled, so changing one means rebuilding
 * those callers too.
 */
namespace JALVORO
{
	public static class AppDefinitions
	{
		public const string APP_UID = "c43d4df8-c373-47fc-914f-5cc65cb981b8";

		public const string APP_RIBBON_NAME = "Teken+";

		public const string DOCK_PANE_ID = "4fc2240c-906e-4502-96ec-a369d5464366";

		public const string APP_UPDATE_CAT_URI_DATA = "https://storage.example/apps/revit_app/catalogs/RVT_APP.tcat";

		public const string APP_UPDATE_CAT_URI_METADATA = "https://storage.example/apps/revit_app/catalogs/RVT_APP_META.json";

		public const string APP_DATA_DIR_NAME = "APP_DATA";

		public const string APP_RIBBON_PANEL1_NAME = "Common";

		public const string APP_RIBBON_PANEL2_NAME = "Catalog";

		/// <summary>
		/// The backslashes are escaped, and the path ends with a separator so that a file name can
		/// be appended directly.
		/// </summary>
		public const string HELP_CONTENT_PATH = "C:\\ProgramData\\Autodesk\\ApplicationPlugins\\JALVORO.bundle\\Contents\\";

		/// <summary>
		/// This path and the units paths are relative; HostApp sets the process current directory
		/// to the add-in folder, so they resolve there.
		/// </summary>
		public const string APP_CATALOG_DIR_NAME = "APP_DATA\\catalogs";

		public const string MAIN_PANEL_TITLE = "LorriTo BIM CAT. MNGR.";

		public const string APP_UNITS_RVT_CATALOG_PATH = "APP_DATA\\umapper.json";

		/// <summary>
		/// Holds the same value as APP_UNITS_RVT_CATALOG_PATH.
		/// </summary>
		public const string APP_UNITS_RVT_CATALOG_PATH_R = "APP_DATA\\umapper.json";

		public const string RVT_VENDOR_ID = "ELLERIA";

		public const string RVT_DATA_STORE_UID = "47416513-1915-40A9-80CD-FA88F925B0E5";

		public const string RVT_DATA_SCHEMA_NAME = "ELLERIA_SCHEME_NAME";

		public const string RVT_DATA_FIELD_NAME = "ELLERIA_DATA_FIELD_NAME";

		public const string RVT_DATA_FIELD_DOC = "ELLERIA_DATA_FIELD_DOC";

		public const string RVT_DATA_SCHEMA_DESC = "ELLERIA_CATALOG";
	}
}
