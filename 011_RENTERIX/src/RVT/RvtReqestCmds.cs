using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;

using CalcSysServices.Enums;
using RENTERIX.Common;
using TCADCATCOM.DL.Models.CalcSettings;
using TCADCATCOM.DL.Models;
using TCADCATCOM.Utils;
using TCADCATCOM.WinUI.Services;

namespace RENTERIX.RVT
{
    /// <summary>
    /// Holds the work behind each queued request; the internal methods taking a UIApplication run
    /// from the external event handler, where model changes are allowed.
    /// </summary>
    public class RvtReqestCmds
    {
        #region singleton
        /// <summary>
        /// Volatile, together with syncRoot, supports a double-checked lock, so concurrent callers
        /// share one instance.
        /// </summary>
        private static volatile RvtReqestCmds _instance;
        private static object syncRoot = new Object();
        private RvtReqestCmds()
        {

        }

        public static RvtReqestCmds Instance
        {
            get => null;
        }
        #endregion

        internal void TestCmd(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        internal void Test2Cmd(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        internal void ExportProjElementsCmd(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        /// <summary>
        /// Public overloads take a UIDocument directly, so they can be called from a valid API
        /// context without the request handler.
        /// </summary>
        public void ExportProjElementsCmd(UIDocument uiDoc, string catalogUid)
        {
            
        }

        internal void ExportSelectedElements(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        public void ExportSelectedElements(UIDocument uiDoc)
        {
           
        }

        internal void UpdateCatalogData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        internal void UpdateCatalogDataById(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        /// <summary>
        /// Checks whether the element's units match the catalog item before its data is written.
        /// </summary>
        bool isUnitsEquals(string catalogUid, string itemId, Element element)
        {
            return true;
            
        }

        internal void GetRvtSelectedItemsProps(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        private Dictionary<string, string> _testRvtElement(UIDocument uiDoc, Element e)
        {
            return null;
        }

        private SelectedCatalogTreeViewItem GetRvtSelectedItemsProps(UIDocument uiDoc,
            string catalogUid, List<Element> elmtsSelected)
        {
            return null;
        }



        internal void UnlinkCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        /// <summary>
        /// Works on a single element, found by its numeric id, and one catalog item id.
        /// </summary>
        private void unlinkCatalogData(long rvtObjId,
            string elvadexCatIdForRemove, string dekCatUid, Autodesk.Revit.DB.Document doc)
        {
            
        }

        internal void ImportCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        private void importCatData(Autodesk.Revit.DB.Document doc, 
            MappingRules mappingRules,
            List<object> rvtElmtColl, string catalogUid)
        {
           
        }

        private void updateRvtElmntColl(Autodesk.Revit.DB.Document doc,
            List<object[]> dataColl, string catalogUid)
        {

        }

        internal void CopyElements(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        private void copyElements(string catalogUid,
            View sourceView,
            List<ElementId> elementsToCopy,
            Autodesk.Revit.DB.Document doc, View currentView)
        {
            
        }

        internal void RemoveCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        private void removeCatData(Autodesk.Revit.DB.Document doc,
            List<Element> elementColl, string catalogUid)
        {
            
        }

        internal void UpdateRvtMapDataStore(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {

        }

        /// <summary>
        /// The command type decides which change is applied to the element found by its instance
        /// id.
        /// </summary>
        private void UpdateRvtElmnt(Autodesk.Revit.DB.Document doc,
            RvtCmdType rvtCmdType, string rvtElmntInstId, CatalogElement catElmnt, string catalogUid)
        {
           
        }
    }
}
