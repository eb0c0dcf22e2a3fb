/*
 * Declares the contract through which the UI reaches settings, catalog loading, calculation,
 * export and Revit-document actions. Almost every signature keeps Revit API types out by passing
 * ids as strings or numbers, and the UI document as a plain object. CopyElements is the exception,
 * since it takes a Revit View and ElementIds. Most members return void, so their effects must show
 * up through other calls or shared state.
 */
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;

using TCADCATCOM.Utils;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;

using RENTERIX.PL.Models;
using RENTERIX.PL.ViewModels;

using System.Collections.ObjectModel;

namespace RENTERIX.DL
{
    public interface IDataProvider
    {
        AppSettingsM AppSettingsRead();

        AppSettingsM AppSettingsRead(string apaDataPath);

        /// <summary>
        /// Reports the outcome as a bool, so callers should check it before assuming the settings
        /// were saved.
        /// </summary>
        bool AppSettingsWrite(AppSettingsM model);

        void RvtTestCmd(string msg);

        void LoadCatalogDataCmd();

        void CatConvertFromXlsxToJson(bool isSaveByPath = false);

        CatalogInfoM GetCatalogInfo(string fullPath);

        void LoadAllCatalogs(string libFullPass);

        void UpdateCatalogUnitDefinitions(CatalogInfoM catalogInfoM);


        /// <summary>
        /// GetUnitsRvtCatalog takes no arguments, so whatever it returns must come from state the
        /// implementation already holds.
        /// </summary>
        UnitsRvtCatalogM LoadUnitsRvtCatalog(string fileFullPass);
        UnitsRvtCatalogM GetUnitsRvtCatalog();



        CatalogM GetCatalogMById(string catalogId);

        Catalog GetCatalogById(string catalogId);

        List<CatalogInfoM> GetCatalogInfoColl();





        void ExportProjElements(object rvtUiDoc, string catalogUid);

        void ExportSelectedElements(object rvtUiDoc);

        void GetActiveRvtDocSelection(string itemId, RvtCmdType rvtCmdType);

        void UpdateCatalogDataById(string itemId, List<int> instIds, RvtCmdType rvtCmdType);


        void GetRvtSelectedItemsProps();

        void TestRvtUiDoc();

        /*-- Számítás --*/
        void CalculateRvtTypeItem(IList<SelectedTreeViewItemM> childs, string decCatUID, long rvtObjId, string catId);
        /// <summary>
        /// Revit element ids are long here, while UpdateCatalogDataById takes int instance ids, so
        /// converting from these ids to those can lose range.
        /// </summary>
        void CalculateRvtInstanceItem(long rvtObjId, IList<CatalogIdM> _catalogIds, string decCatUID);

        void OnShowSelectedOnRevit(List<long> elementIds);

        void OnShowSelectectedTypeOnRevit(List<long> elementIds);

        void OnShowRevitItemsWithData();

        void OnShowRvtItemsByCatId(string catElmntId);

        void OnShowRevitItemsWithoutData();

        void UnlinkCatalogData(long rvtObjId, string elvadexCatIdForRemove);

        void ExportRvtMap();

        void ImportRvtMap();

        void RemoveAllRvtMapSettings();


        /// <summary>
        /// The kind of calculation is picked by the calculate_type string and the result is an
        /// untyped List&lt;object&gt;, so callers must know what element types each value yields.
        /// </summary>
        List<object> Calculte(string calculate_type);

        bool ExportCalculateItemToExcel(string fileFullPath, ObservableCollection<CalculateItemM> calculateItemMs ,string calctTime, string progectName);
        void ExportReutToExcel(string fileFullPath, System.Data.DataTable DataReut, string calctTime, string progectName);



        ObservableCollection<SelectedCatalogItemM> GetCatElmsFromSelectedRvtObject();

        bool UpdataCatalogByWeb();

        List<Object> GetAllRvtSelectedElmnts();
        ObservableCollection<ParameterM> GetPossibleParams(string rvtInstElmntUId, string rvtTypeElmntUId, UnitsCatalogM _unitsCatalog, bool onlyPossibles = false);

        /// <summary>
        /// This check and GetCatElmntFromRvtElmnt take the same three arguments, so the bool can
        /// guard the fetch. UpdateRvtElmntColl accepts a CatalogElement of the same type along with
        /// the element id.
        /// </summary>
        bool IsRvtElmntContainCatElmnt(RvtCmdType rvtCmdType, string rvtElmntInstId, string catElmntId);

        CalcSettings.CatalogElement GetCatElmntFromRvtElmnt(RvtCmdType rvtCmdType, string rvtElmntInstId, string catElmntId);

        void UpdateRvtElmntColl(RvtCmdType rvtCmdType, CalcSettings.CatalogElement catElmnt, string rvtElmntInstId);

        List<NotDeclaredCatItem> GetNotDeclaredCatItemColl(string notDeclaredCatId);

        ObservableCollection<TreeItemM> GetCatItemById(string _itemId);

        void CopyElements(Autodesk.Revit.DB.View sourceView, List<ElementId> elementsToCopy);

        bool IsRvtElmntContainJoin(string rvtElmntInstId);

        void MoveMouseToActiveViewAndLeftClick();
    }
}
