/*
 * Holds the add-in's user-facing text as public const strings, grouped by prefix into warnings,
 * information and dialog texts. Several are composite format strings whose numbered placeholders
 * the caller must fill. Because they are constants, C# copies each value into every assembly that
 * uses it, so an edited text reaches another assembly only after that assembly is rebuilt.
 */
namespace RENTERIX
{
    public static class MSG
    {
        public const string MSG_WRN_COMMON = "Sorry, we can't launch the app";
        public const string MSG_WRN_CATALOG_NOT_FOUND = "Catalog not found.";
        public const string MSG_INFO_LOAD_IMAGE_DATA = "Data image loaded to clipboard successfully";
        public const string MSG_WRN_DECRYPT_CAT_TO_JSON = "Can not decrypt Catalog to Json";
        public const string MSG_WRN_ENCRYPT_JSON_TO_CAT = "Can not encrypt Json to Catalog";
        /// <summary>
        /// Needs three arguments in order: name, version and created date. With string.Format,
        /// fewer than three throws FormatException, and the \n escapes put each item on its own
        /// line.
        /// </summary>
        public const string MSG_INFO_NEW_WEB_CATALOG = "Do you want to install a new catalog? \nName: {0} \nVersion: {1} \nCreated date: {2}";
        public const string MSG_INFO_NEW_WEB_CATALOG_OK = "New web catalog updated successfully";
        public const string MSG_INFO_NEW_WEB_CATALOG_ERR = "Can not update current catalog!";
        public const string MSG_INFO_WEB_NO_NEED_UPDATE_DLG = "You already have the latest version of ELVADEX Catalog.";
        public const string MSG_INFO_WEB_NO_NEED_UPDATE = "No need update";
        public const string MSG_WRN_WEB_CAT_NOT_FOUND = "Update catalog not found";
        /// <summary>
        /// Takes the catalog id as {0}; the group message below also takes the id as {0}, plus the
        /// group as {1}.
        /// </summary>
        public const string MSG_WRN_UNIT_CAT_NO_RVT_TYPE = "Unit type for catalog id {0} not defined";
        public const string MSG_WRN_UNIT_CAT_EXIST_IN_RVT_ELMNT = "Can't add to this element";
        public const string MSG_WRN_RVT_ELMNT_IS_GROUP = "Can not add catalog id {0} to group {1}";
        public const string MSG_DLG_TITLE = "Revit LorriTo ELVADEX";
        /// <summary>
        /// Holds an HTML anchor rather than plain text, so it appears as a link only in a dialog
        /// that interprets anchor markup; anywhere else the tags show literally.
        /// </summary>
        public const string MSG_DLG_FOOTER_INFO = "<a href=\"https://www.lorrito.example/\">Please visit LorriTo Home Page for additional information</a>";
        public const string MSG_DLG_FOOTER_WRN = "<a href=\"mailto:support@lorrito.example?subject=LorriTo Revit ELVADEX Catalog application support case&body=\">Ask for assistance</a>";
        public const string MSG_WRN_NO_SELECTED_RVT_ELMNT = "You need select revit element(s)";
        public const string MSG_WRN_ONE_ELEMENT_SELECTION = "Please select only one elemnt.";
        public const string MSG_WRN_CANT_SAVE_RVT_PARAMS_MAP = "Can't save parameter map";
        public const string MSG_WRN_CANT_SHOW_ELEMENTS = "Pleas return to {0} progect";
        public const string MSG_INFO_RVT_OBJ_UPDATED_SUCCES = "Revit object {0} | {1} | {2} | updated succesfully.";
        public const string MSG_INFO_CAT_SETTINGS_SAVED = "Application Settings saving succesfully";
        public const string MSG_INFO_REPORT_CALCULATED_SUCCESSFULLY = "Report calculated successfully";
        public const string MSG_INFO_RVT_SELECTED_ITEMS = "Selcted {0} items";
        public const string MSG_INFO_CAT_UPDATED_SUCCESSFULLY = "Catalog \"{0}\" updated successfully";
        public const string MSG_WRN_IMPORT_CAT = "Language ({0}) does not fit.";
        /// <summary>
        /// Unlike the other texts, this one is right-to-left Hebrew, so keep its characters intact
        /// when editing and pair it with the title constant that follows.
        /// </summary>
        public const string MSG_WRN_LICENSE_ERROR = "כדאי להפעיל מוצר זה יש לרכוש אותו מחברת נורתווינד";
        public const string MSG_WRN_TITLE_LICENSE_ERROR = "Activation";

    }
}
