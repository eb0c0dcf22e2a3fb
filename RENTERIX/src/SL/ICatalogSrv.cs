/*
 * Contract for loading catalogs and units definitions, and for looking up catalogs, tree items and
 * search results by catalog id.
 */
using Autodesk.Revit.UI;

using System.Collections.Generic;

using TCADCATCOM.DL;
using TCADCATCOM.BL;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

using RENTERIX.Utils;
using RENTERIX.PL.ViewModels;
using RENTERIX.PL.Models;

namespace RENTERIX.SL
{
    public interface ICatalogSrv
    {
        CatalogM GetCatalogM(string fullPath);

        void LoadAllCatalogs(string dirPath);

        void UpdateCatalogUnitDefinitions(CatalogInfoM catalogInfoM);

        UnitsRvtCatalogM LoadUnitsRvtCatalog(string fileFullPass);
        UnitsRvtCatalogM GetUnitsRvtCatalog();


        CatalogM GetCatalogMById(string catalogId);

        Catalog GetCatalogById(string catalogId);

        CatalogM GetFirstCatalogM();

        List<CatalogInfoM> GetCatalogInfoColl();

        /// <summary>
        /// Returns one TreeItemM for a catalog and item id pair, while GetCatItemCollById takes the
        /// same pair and returns a list.
        /// </summary>
        TreeItemM GetCatalogItemById(string _catId, string _itemId);

        List<TreeItemM> GetCatItemCollById(string _catId, string _itemId);

        CatalogM SearchTree(string _catId, string searchCriteria);
    }
}
