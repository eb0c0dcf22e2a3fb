/*
 * Implements ICatalogCalculationSrv, but every member returns a fixed value without reading its
 * arguments. Void methods return at once, list and object getters give null, numeric converters
 * give 0, and the containment check gives true. The only state set is the log service, and only
 * through the constructor that takes an ILogSrv.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using TCADCATCOM.DL.Models;
using TCADCATCOM.SL;
using TCADCATCOM.Utils;
using RENTERIX.PL.Models;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using TCADCATCOM.PL.Models;
using TCADCATCOM.DL.Models.CalcSettings;
using static TCADCATCOM.SL.FileSrv;
using System.Windows;
using TCADCATCOM.Utils.RevitApiTransaction;
using TCADCATCOM.Globals;
using RENTERIX.BL.GlobalSrv;
using TCADCATCOM.CalculationSettings;

namespace RENTERIX.SL
{
  public class CatalogCalculationSrv : ICatalogCalculationSrv
  {
    private static object syncRoot = new object();

    /// <summary>
    /// Returns null for any log argument, so a caller gets a working object only by using a
    /// constructor.
    /// </summary>
    public static CatalogCalculationSrv GetInstance(ILogSrv _log)
    {
      return null;
    }

    private static volatile CatalogCalculationSrv _instance;
    private readonly ILogSrv _logSrv;

    /// <summary>
    /// Leaves _logSrv null, since only the ILogSrv overload assigns it.
    /// </summary>
    public CatalogCalculationSrv()
    {
      return;
    }

    public CatalogCalculationSrv(ILogSrv _log)
    {
      _logSrv = _log;
    }

    #region ConvertElementsToElmtsInfo
    #region CalculateRvtElements
    /// <summary>
    /// Returns before touching childs or doc, so the Revit document is not changed by this call.
    /// </summary>
    public void CalculateRvtTypeItem(IList<SelectedTreeViewItemM> childs, Document doc, string decCatUID, long rvtObjId, string catId)
    {
     return; 

}

    /// <summary>
    /// Gives 0 for every unit string and parameter, whatever the parameter holds.
    /// </summary>
    double getElementSize(string unitVal, Parameter parameter)
    {
       return 0; 

}

    public void CalculateRvtInstanceItem(long rvtObjId, IList<CatalogIdM> _catalogIds, Document doc, string decCatUID)
    {
     return; 

}

    /// <summary>
    /// Returns at once, so no item in claculationItems is calculated.
    /// </summary>
    public void CalculateRvtElements(List<SelectedTreeViewItemM> claculationItems, Document doc, string decCatUID)
    {
return; 

}

   

    void doReport(List<SelectedTreeViewItemM> _selectedTreeViewItemMs, Document doc, string decCatUID)
    {
      return;
    }

    #endregion

    /// <summary>
    /// Gives null rather than an empty list, so callers that loop over the result must check for
    /// null first.
    /// </summary>
    public List<RoomRvt> FindRoomElements(List<RoomRvt> roomColl, List<Object> elements2calculate)
    {
       return null; 

}

    RoomRvt isRoomContainElmntId(List<RoomRvt> roomColl, int inst_Id)
    {
       return null; 

}

   
    #region CalculateData
    public List<Object> CalculateData(List<Object> list)
    {
      return null;
    }
    #endregion

    #region ConvertElementsToElmtsInfo
    public List<Object> FillCalcReport(UIDocument uiDoc, List<Element> elements, string elvadexKatUid)
    {
      return null;
    }

    public List<Object> ConvertElementsToElmtsInfo(UIDocument uiDoc, List<Element> elmtInstColl)
    {
      return null;
    }

    public List<Object> Result1(List<Object> list)
    {
      return null;
    }

    public List<string> GetNotDeclaredCatIds(List<object> list)
    {
      return null;
    }

    public List<string> GetCatElmsFromSelectedRvtObject(List<object> list)
    {
      return null;
    }

    public List<Parameter> GetPossibleParams(Document doc, string rvtInstElmntUId, string rvtTypeElmntUId, bool onlyPossibles = false, UnitsCatalogM _unitsCatalog = null)
    {
      return null;
    }

    /// <summary>
    /// Gives true for every document, command type and id, so any caller sees every Revit element
    /// as containing the catalog element.
    /// </summary>
    public bool IsRvtElmntContainCatElmnt(Document doc, RvtCmdType rvtCmdType, string rvtElmntUId, string catElmntId, string catUid)
    {
       return true; 

}

    #region ConvertElementsToElmtsInfo
    /// <summary>
    /// Gives 0 whatever rvt_mapping names.
    /// </summary>
    public double ConvertParamValue(string rvt_mapping, Parameter parameter)
    {
      return 0;
    }

    public CatalogElement GetCatElmntFromRvtElmnt(Document doc, RvtCmdType rvtCmdType, string rvtElmntInstId, string catElmntId, string catalogUid)
    {
      return null;
    }

    /// <summary>
    /// Gives null instead of a MappingRules object, so its members cannot be read from the result.
    /// </summary>
    public MappingRules FillMappingRules(UIDocument uiDoc, List<Element> elements, string elvadexCatUid)
    {
       return null; 

}
    #endregion

    
    #endregion

    #endregion
  }
}
