using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using TCADCATCOM.Utils;
using TCADCATCOM.DL;
using TCADCATCOM.BL;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

using RENTERIX.DL;
using RENTERIX.PL.Models;
using RENTERIX.PL.ViewModels;
using static RENTERIX.PL.Models.CatalogIdM;

namespace RENTERIX.RVT
{
    /// <summary>
    /// Futtatási kérések
    /// </summary>
    public enum RvtRequestActionId
    {
        /// <summary>
        /// NONE is zero, so a request left at its default value asks for no action.
        /// </summary>
        NONE = 0,
        TEST = 1,

        EXPORT_RVT_DOC_ELEMENTS = 2,    // A Revit modell összes elemének exportálása
        EXPORT_SELECTED_ELEMENTS = 3,   // Csak a kijelölt elemek exportálása Revit modellel

        GET_ACTIVE_RVT_DOC_SELECTION = 4,   // Az aktív Revit modellben kijelölt elemek lekérdezése

        /// <summary>
        /// Adding data has two paths: one acts on the current selection, the other on explicit
        /// element IDs.
        /// </summary>
        ADD_CATALOG_DATA = 5,       // Adott katalógus elem adatok hozzáadása kijelölt elemhez
        ADD_CATALOG_DATA_BY_ID = 6, // Adott katalógus elem adatok hozzáadása adott elem ID esetén
        DELETE_CATALOG_DATA = 7,    // Adott katalógus elem adatok törlése kijelölt elemben

        GET_RVT_SELECTED_ITEMS_PROPS = 8,    // Tárolt katalógus elem adatok lekérdezése a kijelölt elemekben

        UPDATE_CAT_DATA = 9,    // Katalógus adatok frissítése
        /// <summary>
        /// Unlinking detaches the data; REMOVE_CAT_DATA takes all catalog items off.
        /// </summary>
        UNLINK_CAT_DATA = 10,     //-- Katalógus adatok leválasztása

        IMPORT_CAT_DATA = 11,   //-- Egy látvány beolvasása

        REMOVE_CAT_DATA = 12,   // Az összes katalóguselem eltávolítása

        /// <summary>
        /// The numbers are explicit; keep them stable, since handlers may switch on these values.
        /// </summary>
        COPY_ELEMENTS = 13,    // Elemek másolása Revit modellel
    }
}
