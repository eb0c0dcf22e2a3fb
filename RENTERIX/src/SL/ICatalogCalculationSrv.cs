/*
 * Declares the calculation service that works directly on Revit Document and UIDocument objects,
 * unlike the IDataProvider methods of the same names, which take no document. Type and instance
 * calculations, parameter lookups, and the building of mapping rules and reports all receive the
 * document from the caller. The caller therefore chooses which model is worked on.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System;
using System.Collections.Generic;

using TCADCATCOM.Utils;
using TCADCATCOM.BL;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models;


using RENTERIX.DL;
using RENTERIX.Utils;
using RENTERIX.PL.Models;

namespace RENTERIX.SL
{
    public interface ICatalogCalculationSrv
    {
        /// <summary> Katalógus elemek szűrése a kijelölt típus Revit elem alapján </summary>
        void CalculateRvtTypeItem(IList<SelectedTreeViewItemM> childs, Document doc, string decCatUID, long rvtObjId, string catId);
        /// <summary>
        /// Takes the same inputs as IDataProvider.CalculateRvtInstanceItem, plus the Document,
        /// which that version does not take.
        /// </summary>
        void CalculateRvtInstanceItem(long rvtObjId, IList<CatalogIdM> _catalogIds, Document doc, string decCatUID);
        void CalculateRvtElements(List<SelectedTreeViewItemM> calculationItems, Autodesk.Revit.DB.Document doc, string decCatUID);



        List<object> CalculateData(List<object> list);

        List<Object> Result1(List<Object> list);

        List<RoomRvt> FindRoomElements(List<RoomRvt> roomColl, List<object> elements2calculate);

        List<string> GetNotDeclaredCatIds(List<object> list);

        List<string> GetCatElmsFromSelectedRvtObject(List<object> list);

        /// <summary>
        /// The parameter order differs from IDataProvider.GetPossibleParams. Here onlyPossibles
        /// comes before _unitsCatalog, and the units catalog is optional with a null default, so
        /// callers passing arguments by position must not swap the two.
        /// </summary>
        List<Parameter> GetPossibleParams(Document doc, string rvtInstElmntUId, string rvtTypeElmntUId, bool onlyPossibles = false, UnitsCatalogM _unitsCatalog = null);

        bool IsRvtElmntContainCatElmnt(Document doc, RvtCmdType rvtCmdType, string rvtElmntId, string catElmntId, string catUid);
        CalcSettings.CatalogElement GetCatElmntFromRvtElmnt(Document doc, RvtCmdType rvtCmdType, string rvtElmntInstId, string catElmntId, string catalogUid);

        double ConvertParamValue(string rvt_mapping, Parameter parameter);

        CalcSettings.MappingRules FillMappingRules(UIDocument uiDoc, List<Element> elements, string elvadexKatUid);
        List<object> FillCalcReport(UIDocument uiDoc, List<Element> elements, string elvadexKatUid);

        List<Object> ConvertElementsToElmtsInfo(UIDocument uiDoc, List<Autodesk.Revit.DB.Element> elmtInstColl);

    }
}
