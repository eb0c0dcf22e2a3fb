/*
 * Holds user-facing message texts as constants. Those containing {0}, {1} or {2} are composite
 * format strings for string.Format, and each placeholder needs a matching argument.
 */
namespace JALVORO
{
  public static class MSG
  {
    public const string MSG_INFO_NEW_WEB_CATALOG_OK = "New web catalog updated successfully";
    public const string MSG_INFO_NEW_WEB_CATALOG_ERR = "Can not update current catalog!";
    /// <summary>
    /// Takes three arguments in order: catalog name, version and created date; the \n puts them on
    /// a second line.
    /// </summary>
    public const string MSG_INFO_NEW_WEB_CATALOG = "You want to install a newer catalog\nName {0} Version {1} Created date {2}";
    /// <summary>
    /// The escaped quotes make the catalog name appear in quotation marks.
    /// </summary>
    public const string MSG_INFO_CAT_UPDATED_SUCCESSFULLY = "Catalog \"{0}\" updated successfully";
    public const string MSG_INFO_RVT_SELECTED_ITEMS = "Selcted {0} items";
    public const string MSG_INFO_REPORT_CALCULATED_SUCCESSFULLY = "Report calculated successfully";
    public const string MSG_INFO_CAT_SETTINGS_SAVED = "Application Settings saving succesfully";
    /// <summary>
    /// Takes one argument, the name of the item to be deleted.
    /// </summary>
    public const string MSG_INFO_DELETE_CAT = "Are you sure you want to delete {0}";
    public const string MSG_WRN_CATALOG_NOT_FOUND = "Catalog not found.";
    public const string MSG_WRN_COMMON = "Sorry, we can't launch the app";
    public const string MSG_WRN_CANT_SAVE_RVT_PARAMS_MAP = "Can't save parameter map";
    /// <summary>
    /// Takes one argument, which is placed after "return to".
    /// </summary>
    public const string MSG_WRN_CANT_SHOW_ELEMENTS = "Pleas return to {0} progect";
    public const string MSG_WRN_CANT_ADD_COLUMN_TYPE = "Can not add {0}";
    public const string MSG_WRN_NO_SELECTED_RVT_ELMNT = "You need select revit element(s)";
    public const string MSG_WRN_NEED_ADD_COLUMN_TYPE = "Need to add {0}";
    public const string MSG_WRN_DUPLICATE_VALUE = "Duplicate type {0}";
  }
}
