/*
 * Carries out the add-in's document work through the Revit API: attaching catalog item ids to
 * elements or to their types, removing them, exporting element data to the mapping rules file and
 * importing it back, copying elements, and reporting selection properties. One lazily created
 * instance serves two callers: the ribbon commands, which call it directly, and RvtRequestHandler,
 * which calls the overloads that take the handler. Those overloads read their inputs by position
 * from the handler's ActiveDataObjectArgs and, where they report something, set its RequestResult.
 * All stored data goes through RvtExtDataStore, and the rules file goes through CalcMapinRulesSrv,
 * which is loaded before each export or import.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
using TCADCATCOM.SL;
using RENTERIX.SL;
using RENTERIX.Utils;

namespace RENTERIX.RVT
{
    public class RvtReqestCmds
    {
        #region singleton
        /// <summary>
        /// The volatile field plus the second null check inside the lock let concurrent first calls
        /// build only one instance.
        /// </summary>
        private static volatile RvtReqestCmds _instance;
        private static object syncRoot = new Object();
        private RvtReqestCmds()
        {

        }

        public static RvtReqestCmds Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new RvtReqestCmds();
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Arguments: the message to show.
        /// </summary>
        internal void TestCmd(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            TaskDialog.Show(MSG.MSG_DLG_TITLE, (string)rvtRequestHandler.ActiveDataObjectArgs[0]);
        }

        /// <summary>
        /// Result: the properties of each selected element.
        /// </summary>
        internal void GetActiveRvtDocSelection(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            UIDocument uiDoc = uiapp.ActiveUIDocument;
            // Each selected element becomes one dictionary, wrapped as object. Assigning
            // RequestResult raises PropertyChanged, so a listener sees the new list.
            rvtRequestHandler.RequestResult = uiDoc.Selection.GetElementIds()
                .Select(id => (object)_getRvtElementProps(uiDoc, uiDoc.Document.GetElement(id))).ToList();
        }

        /// <summary>
        /// Arguments: the catalog's uid.
        /// </summary>
        internal void ExportProjElementsCmd(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            ExportProjElementsCmd(uiapp.ActiveUIDocument, (string)rvtRequestHandler.ActiveDataObjectArgs[0]);
        }

        public void ExportProjElementsCmd(UIDocument uiDoc, string catalogUid)
        {
            // WhereElementIsNotElementType keeps instances only, so data stored on a type itself
            // is not read here; exportRvtElmnts looks up each instance's type instead.
            exportRvtElmnts(uiDoc.Document, new FilteredElementCollector(uiDoc.Document).WhereElementIsNotElementType());
        }

        internal void ExportSelectedElements(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            ExportSelectedElements(uiapp.ActiveUIDocument);
        }

        public void ExportSelectedElements(UIDocument uiDoc)
        {
            ICollection<ElementId> ids = uiDoc.Selection.GetElementIds();
            // An empty selection only shows the warning; the rules file is neither loaded nor
            // saved.
            if (ids.Count == 0)
            {
                TaskDialog.Show(MSG.MSG_DLG_TITLE, MSG.MSG_WRN_NO_SELECTED_RVT_ELMNT);
                return;
            }
            exportRvtElmnts(uiDoc.Document, ids.Select(uiDoc.Document.GetElement));
        }

        /// <summary>
        /// Writes the catalog data of the elements that hold some as the mapping rule of their
        /// type, added to the rules file.
        /// </summary>
        private void exportRvtElmnts(Autodesk.Revit.DB.Document doc, IEnumerable<Element> elements)
        {
            RvtExtDataStore dataStore = new RvtExtDataStore();
            ICalcMapinRulesSrv calcMapinRulesSrv = new CalcMapinRulesSrv();
            // The file is loaded first so that rules already in it can be found by type and
            // updated.
            calcMapinRulesSrv.LoadMapingFile();
            foreach (Element e in elements)
            {
                // Passing true makes this only a lookup, so in a document that never registered
                // the schema every element yields null and is skipped.
                string data = dataStore.GetData(doc, e, true);
                ElementType type = doc.GetElement(e.GetTypeId()) as ElementType;
                if (string.IsNullOrEmpty(data) || type == null)
                    continue;
                RuleElement rule = calcMapinRulesSrv.FindRuleElementByTypeUID(type.UniqueId);
                // A found rule is overwritten field by field, so when several instances of one
                // type match the same rule, the data of the last one visited is what gets saved.
                if (rule == null)
                {
                    rule = new RuleElement();
                    calcMapinRulesSrv.AddNewRule(rule);
                }
                // Category can be null for some elements; the rule then gets a null CategoryName,
                // which importCatData's name match compares as is.
                rule.CategoryName = e.Category?.Name;
                rule.FamilyName = type.FamilyName;
                rule.TypeName = type.Name;
                rule.RvtTypeUID = type.UniqueId;
                rule.Data = data;
            }
            // Saved once after the loop, even when no element held any data.
            calcMapinRulesSrv.SaveMappingRules();
        }

        /// <summary>
        /// Adds a catalog item to the selected elements, or to their types. Arguments: the item's
        /// id, the RvtCmdType, the catalog's uid.
        /// </summary>
        internal void UpdateCatalogData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            List<object> args = rvtRequestHandler.ActiveDataObjectArgs;
            ICollection<ElementId> ids = uiapp.ActiveUIDocument.Selection.GetElementIds();
            if (ids.Count == 0)
            {
                TaskDialog.Show(MSG.MSG_DLG_TITLE, MSG.MSG_WRN_NO_SELECTED_RVT_ELMNT);
                return;
            }
            // args[1] picks the target: RvtCmdType.Type writes to each element's type, and
            // anything else writes to the element itself. With two selected instances of one type
            // in Type mode, the type appears twice; both entries are built from the same stored
            // data before the batch saves, so the result is the same as writing it once.
            updateRvtElmntColl(doc, ids.Select(doc.GetElement)
                .Select(e => new object[] { (RvtCmdType)args[1] == RvtCmdType.Type ? doc.GetElement(e.GetTypeId()) : e, args[0] }).ToList(),
                (string)args[2]);
        }

        /// <summary>
        /// Adds a catalog item to the elements of the given ids, or to their types. Arguments: the
        /// item's id, the ids (List of int), the RvtCmdType, the catalog's uid.
        /// </summary>
        internal void UpdateCatalogDataById(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            List<object> args = rvtRequestHandler.ActiveDataObjectArgs;
            // args[1] must be a List<int>, and each int becomes an ElementId in the active
            // document.
            updateRvtElmntColl(doc, ((List<int>)args[1]).Select(id => doc.GetElement(new ElementId(id)))
                .Select(e => new object[] { (RvtCmdType)args[2] == RvtCmdType.Type ? doc.GetElement(e.GetTypeId()) : e, args[0] }).ToList(),
                (string)args[3]);
        }

        bool isUnitsEquals(string catalogUid, string itemId, Element element)
        {
            // Answers true for any input, so updateRvtElmntColl never skips an element on this
            // check.
            return true;
            
        }

        /// <summary>
        /// Arguments: the catalog's uid. Result: the SelectedCatalogTreeViewItem of the selected
        /// elements.
        /// </summary>
        internal void GetRvtSelectedItemsProps(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            UIDocument uiDoc = uiapp.ActiveUIDocument;
            // The result is a one-item list holding a single SelectedCatalogTreeViewItem that
            // covers the whole selection.
            rvtRequestHandler.RequestResult = new List<object>
            {
                GetRvtSelectedItemsProps(uiDoc, (string)rvtRequestHandler.ActiveDataObjectArgs[0],
                    uiDoc.Selection.GetElementIds().Select(uiDoc.Document.GetElement).ToList())
            };
        }

        /// <summary>
        /// The element's id and name, and its parameters' values by name.
        /// </summary>
        private Dictionary<string, string> _getRvtElementProps(UIDocument uiDoc, Element e)
        {
            // Id and Name are entered first. A parameter whose definition has the same name
            // replaces them, and when parameter names repeat the last one read wins, because the
            // indexer does not throw on duplicates.
            Dictionary<string, string> props = new Dictionary<string, string>
            {
                [nameof(e.Id)] = e.Id.ToString(),
                [nameof(e.Name)] = e.Name,
            };
            foreach (Parameter p in e.Parameters)
            {
                // String parameters give their raw text. Other parameters give AsValueString,
                // which is the value formatted with the project's display units, for example a
                // length shown as the project shows it.
                props[p.Definition.Name] = p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
            }
            return props;
        }

        /// <summary>
        /// One item per catalog id an element holds, with the element's id as its value.
        /// </summary>
        private SelectedCatalogTreeViewItem GetRvtSelectedItemsProps(UIDocument uiDoc,
            string catalogUid, List<Element> elmtsSelected)
        {
            RvtExtDataStore dataStore = new RvtExtDataStore();
            SelectedCatalogTreeViewItem result = new SelectedCatalogTreeViewItem();
            foreach (Element e in elmtsSelected)
            {
                // Each id in the element's data becomes one entry: an element holding ids A and B
                // gives two entries, both valued with that element's id.
                foreach (string id in dataStore.GetData(uiDoc.Document, e, true).DeserializeRvtAttachedData().Ids)
                {
                    result.SelectedTreeViewItems.Add(new SelectedTreeViewItem { Id = id, Value = e.Id.ToString() });
                }
            }
            return result;
        }



        /// <summary>
        /// Arguments: the element's id (long), the item's id, the catalog's uid.
        /// </summary>
        internal void UnlinkCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            List<object> args = rvtRequestHandler.ActiveDataObjectArgs;
            unlinkCatalogData((long)args[0], (string)args[1], (string)args[2], uiapp.ActiveUIDocument.Document);
        }

        private void unlinkCatalogData(long rvtObjId,
            string elvadexCatIdForRemove, string dekCatUid, Autodesk.Revit.DB.Document doc)
        {
            RvtExtDataStore dataStore = new RvtExtDataStore();
            Element e = doc.GetElement(new ElementId(rvtObjId));
            string data = dataStore.GetData(doc, e, true);
            // An element without stored data is left untouched. Otherwise the item id is removed
            // from its data and the rest is written back in a transaction of its own.
            if (data == null)
                return;
            dataStore.SaveData(doc, e, data.RemoveRvtAttachedData(elvadexCatIdForRemove));
        }

        /// <summary>
        /// Reads the rules file and applies it to the document's elements. Arguments, if any: the
        /// catalog's uid.
        /// </summary>
        internal void ImportCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            ICalcMapinRulesSrv calcMapinRulesSrv = new CalcMapinRulesSrv();
            calcMapinRulesSrv.LoadMapingFile();
            // A handler without arguments, such as a newly built one, yields a null catalog uid
            // here.
            importCatData(doc, calcMapinRulesSrv.GetMapingFile(),
                new FilteredElementCollector(doc).WhereElementIsNotElementType().Cast<object>().ToList(),
                rvtRequestHandler.ActiveDataObjectArgs?.FirstOrDefault() as string);
        }

        /// <summary>
        /// Each element whose type a rule names (by the type's unique id, else by category, family
        /// and type) gets the rule's data; groups are skipped with a warning.
        /// </summary>
        private void importCatData(Autodesk.Revit.DB.Document doc, 
            MappingRules mappingRules,
            List<object> rvtElmtColl, string catalogUid)
        {
            List<object[]> dataColl = new List<object[]>();
            foreach (Element e in rvtElmtColl)
            {
                ElementType type = doc.GetElement(e.GetTypeId()) as ElementType;
                if (type == null)
                    continue;
                // For example, a rule exported from another project carries that project's type
                // UniqueId, which does not match here, so it still applies when the category,
                // family and type names are equal.
                RuleElement rule = mappingRules.RuleElements.FirstOrDefault(r => r.RvtTypeUID == type.UniqueId)
                    ?? mappingRules.RuleElements.FirstOrDefault(r =>
                        r.CategoryName == e.Category?.Name && r.FamilyName == type.FamilyName && r.TypeName == type.Name);
                if (rule == null)
                    continue;
                // Groups are checked only after a rule matches, so a warning appears only for
                // groups that a rule names, and each such group opens its own dialog.
                if (e is Group)
                {
                    TaskDialog.Show(MSG.MSG_DLG_TITLE, string.Format(MSG.MSG_WRN_RVT_ELMNT_IS_GROUP,
                        string.Join(", ", rule.Data.DeserializeRvtAttachedData().Ids), e.Name));
                    continue;
                }
                dataColl.Add(new object[] { e, rule.Data });
            }
            // All matched elements are written in one transaction, and each one's existing data is
            // replaced with the rule's data.
            new RvtExtDataStore().SaveDataColl(doc, dataColl);
        }

        /// <summary>
        /// Each array: the element, the catalog item's id to add to its data. Groups are skipped
        /// with a warning.
        /// </summary>
        private void updateRvtElmntColl(Autodesk.Revit.DB.Document doc,
            List<object[]> dataColl, string catalogUid)
        {
            RvtExtDataStore dataStore = new RvtExtDataStore();
            List<object[]> saveColl = new List<object[]>();
            foreach (object[] data in dataColl)
            {
                Element e = (Element)data[0];
                string itemId = (string)data[1];
                // Each group found opens a modal dialog before the batch is saved.
                if (e is Group)
                {
                    TaskDialog.Show(MSG.MSG_DLG_TITLE, string.Format(MSG.MSG_WRN_RVT_ELMNT_IS_GROUP, itemId, e.Name));
                    continue;
                }
                if (!isUnitsEquals(catalogUid, itemId, e))
                    continue;
                string inData = dataStore.GetData(doc, e, true);
                // Empty or missing data starts a new record holding just itemId; existing data has
                // itemId merged in by UpdateRvtAttachedData.
                saveColl.Add(new object[] { e, string.IsNullOrEmpty(inData) ? itemId.CreateSingleObjRvtAttachedData() : inData.UpdateRvtAttachedData(itemId) });
            }
            // The whole collection is written in one transaction after the loop, so reading inData
            // above always sees the data as it was before this call.
            dataStore.SaveDataColl(doc, saveColl);
        }

        /// <summary>
        /// Copies elements into the active view. Arguments: the source view, the ids (List of
        /// ElementId), the catalog's uid.
        /// </summary>
        internal void CopyElements(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            List<object> args = rvtRequestHandler.ActiveDataObjectArgs;
            UIDocument uiDoc = uiapp.ActiveUIDocument;
            // args[0] is the source View, args[1] a List<ElementId> and args[2] the catalog uid.
            // The copies go into whichever view is active now, not into a view named in the
            // arguments.
            copyElements((string)args[2], (View)args[0], (List<ElementId>)args[1], uiDoc.Document, uiDoc.ActiveView);
        }

        private void copyElements(string catalogUid,
            View sourceView,
            List<ElementId> elementsToCopy,
            Autodesk.Revit.DB.Document doc, View currentView)
        {
            new RvtExtDataStore().CopyElements(sourceView, elementsToCopy, doc, currentView);
        }

        /// <summary>
        /// Takes all catalog data off the document's elements. Arguments, if any: the catalog's uid.
        /// </summary>
        internal void RemoveCatData(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            removeCatData(doc,
                new FilteredElementCollector(doc).WherePasses(new ExtensibleStorageFilter(new RvtExtDataStore().SchemaUid)).ToList(),
                rvtRequestHandler.ActiveDataObjectArgs?.FirstOrDefault() as string);
        }

        private void removeCatData(Autodesk.Revit.DB.Document doc,
            List<Element> elementColl, string catalogUid)
        {
            // Writes an empty string rather than deleting the entity. GetData then returns an
            // empty string, which exportRvtElmnts skips and updateRvtElmntColl treats as no data.
            new RvtExtDataStore().SaveDataColl(doc, elementColl.Select(e => new object[] { e, string.Empty }).ToList());
        }

        /// <summary>
        /// Arguments: the RvtCmdType, the CatalogElement, the element's id (string), the catalog's
        /// uid.
        /// </summary>
        internal void UpdateRvtMapDataStore(UIApplication uiapp, RvtRequestHandler rvtRequestHandler)
        {
            List<object> args = rvtRequestHandler.ActiveDataObjectArgs;
            UpdateRvtElmnt(uiapp.ActiveUIDocument.Document, (RvtCmdType)args[0], (string)args[2], (CatalogElement)args[1], (string)args[3]);
        }

        private void UpdateRvtElmnt(Autodesk.Revit.DB.Document doc,
            RvtCmdType rvtCmdType, string rvtElmntInstId, CatalogElement catElmnt, string catalogUid)
        {
            // long.Parse throws FormatException for an id string that is not a whole number.
            Element e = doc.GetElement(new ElementId(long.Parse(rvtElmntInstId)));
            // The single pair goes through updateRvtElmntColl, so the group warning and the merge
            // into existing data apply here too.
            updateRvtElmntColl(doc, new List<object[]>
            {
                new object[] { rvtCmdType == RvtCmdType.Type ? doc.GetElement(e.GetTypeId()) : e, catElmnt.Id }
            }, catalogUid);
        }
    }
}
