/*
 * Backs a catalog tree browser. It exposes bindable flags, a search text, a list of catalog unit
 * definitions, and five commands that open the catalog editor, reload definitions, and filter or
 * restore the tree. CatalogM holds two trees: TreeItemsClone is the source that gets copied, and
 * TreeItems is what the view shows. A search copies TreeItemsClone with fillTreeItemCall, sets
 * IsFinding through _searchTree, and prunes with cleanNotFinding and doClean. Clearing the text
 * copies the whole source tree back, and the static rslt list holds the pruned roots between
 * calls.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using System.Collections.ObjectModel;
using System.Media;
using Microsoft.Win32;
using Newtonsoft.Json;
using TCADCATCOM.Extensions;
using JALVORO.PL.Models;
using TCADCATCOM.DL.Models;
using JALVORO.PL.LiveModelData;
using static JALVORO.PL.ViewModels.CatalogEditorVM;
using TCADCATCOM.PL.Models;
using TCADCATCOM.PL.Views;
using Document = Autodesk.Revit.DB.Document;

namespace JALVORO.PL.ViewModels
{
    public class CatalogBrowserTreeVM : BaseVM
    {
        #region Fields & Declaration
        private CatalogM _catalogM;
        private bool _isShowId;
        private bool _isEnabledSearchTxt;
        private bool _isReadOnly;
        private List<CatalogUnitDefinition> _catalogUnitDefinitions;
        private string _searchCriteria;
        #endregion Fields & Declaration

        #region Properties
        public CatalogM CatalogM
        {
            get
            {
                return this._catalogM;
            }
            set
            {
                this._catalogM = value;
                OnMPropertyChanged();
            }
        }
        public bool IsShowId
        {
            get
            {
                return this._isShowId;
            }
            set
            {
                this._isShowId = value;
                OnMPropertyChanged();
            }
        }
        public bool IsEnabledSearchTxt
        {
            get
            {
                return this._isEnabledSearchTxt;
            }
            set
            {
                this._isEnabledSearchTxt = value;
                OnMPropertyChanged();
            }
        }
        public bool IsReadOnly
        {
            get
            {
                return this._isReadOnly;
            }
            set
            {
                this._isReadOnly = value;
                OnMPropertyChanged();
            }
        }
        public List<CatalogUnitDefinition> CatalogUnitDefinitions
        {
            get
            {
                return this._catalogUnitDefinitions;
            }
            set
            {
                this._catalogUnitDefinitions = value;
                OnMPropertyChanged();
            }
        }
        public string SearchCriteria
        {
            get
            {
                return this._searchCriteria;
            }
            set
            {
                this._searchCriteria = value;
                OnMPropertyChanged();
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Commands are created first, then the defaults are set through the properties, so each
        /// raises a change: ids hidden, read-only, search box disabled.
        /// </summary>
        public CatalogBrowserTreeVM()
        {
            _initCommands();
            this.IsShowId = false;
            this.IsReadOnly = true;
            this.IsEnabledSearchTxt = false;
        }
        #endregion Constructor

        #region Methods
        #region Commands
        public RelayCommand LoadCatalogDataCmd { get; private set; }
        public RelayCommand BtnRTLCmd { get; private set; }
        public RelayCommand ShowCatalogEditorCmd { get; private set; }
        public RelayCommand ClearBtnCmd { get; private set; }
        public RelayCommand SearchCatalogCmd { get; private set; }
        #endregion Commands
        #endregion Methods
        private void _initCommands()
        {
            this.ShowCatalogEditorCmd = new RelayCommand(OnShowCatalogEditor, CanShowCatalogEditor);
            this.BtnRTLCmd = new RelayCommand(OnBtnRTL, CanBtnRTL);
            this.LoadCatalogDataCmd = new RelayCommand(OnLoadCatalogData, CanLoadCatalogData);
            this.ClearBtnCmd = new RelayCommand(OnClearBtn, CanClearBtn);
            this.SearchCatalogCmd = new RelayCommand(OnSearchCatalog, CanSearchCatalog);
        }

        /// <summary>
        /// Each run builds a new model, view model, controller and window and opens it with Show,
        /// which does not wait, so repeated runs open separate editors.
        /// </summary>
        private void OnShowCatalogEditor()
        {
            CatalogEditorM catalogEditorM = new CatalogEditorM();
            CatalogEditorVM catalogEditorVM = new CatalogEditorVM(catalogEditorM);
            ExcelConfigController excelConfigController = new ExcelConfigController(catalogEditorVM);
            CatalogEditor catalogEditor = new CatalogEditor(excelConfigController, catalogEditorVM);
            catalogEditor.Show();
        }

        /// <summary>
        /// This and the other Can methods of this class return true, so every command is always
        /// enabled.
        /// </summary>
        private bool CanShowCatalogEditor()
        {
            return true;
        }

        private bool CanBtnRTL()
        {
            return true;
        }

        private void OnBtnRTL()
        {
            BTNRTL();
        }

        private void OnLoadCatalogData()
        {
            // Writes the field and not the property, so no change notification is raised for
            // CatalogUnitDefinitions; clearing SearchCriteria does raise one but does not rebuild
            // the tree.
            this._catalogUnitDefinitions = LoadCatalogDefinitionFromExcelConfiguration();
            SearchCriteria = string.Empty;
        }

        private bool CanLoadCatalogData()
        {
            return true;
        }

        private void OnClearBtn()
        {
            SearchCriteria = string.Empty;
            OnSearchCatalog();
        }

        private bool CanClearBtn()
        {
            return true;
        }

        /// <summary>
        /// A blank search here puts the clone's own item objects into a new collection rather than
        /// copies, and a non-blank search sets IsFinding directly on the items already shown.
        /// </summary>
        private void _runSearch()
        {
            if (string.IsNullOrWhiteSpace(this.SearchCriteria))
            {
                this.CatalogM.TreeItems = new ObservableCollection<TreeItemM>(this.CatalogM.TreeItemsClone);
                return;
            }

            this.CatalogM.TreeItems.ToList()
                .ForEach(item =>
                    _searchTree(item, this.SearchCriteria, null));
        }

        private void OnSearchCatalog()
        {
            if (string.IsNullOrWhiteSpace(this.SearchCriteria))
            {
                // A blank search empties rslt and refills TreeItems in place with a full copy of
                // the source tree, so the bound collection object stays the same.
                rslt.Clear();
                this.CatalogM.TreeItems.Clear();
                fillTreeItemCall(this.CatalogM.TreeItemsClone, this.CatalogM.TreeItems);
                return;
            }

            // The search runs on a fresh copy whose IsFinding values come from TreeItemsClone, not
            // from the tree currently shown.
            ObservableCollection<TreeItemM> result = new ObservableCollection<TreeItemM>();
            fillTreeItemCall(this.CatalogM.TreeItemsClone, result);
            result.ToList()
             .ForEach(item =>
                  _searchTree(item, this.SearchCriteria, null));
            // This assignment comes last, so it replaces whatever cleanNotFinding put into
            // TreeItems during the walk.
            this.CatalogM.TreeItems = result;
        }

        /// <summary>
        /// Walks depth-first, children before the node itself, and returns true only when this
        /// node's own text matches. A match further down shows up in IsFinding instead, which is
        /// why the caller ORs that flag in.
        /// </summary>
        private bool _searchTree(TreeItemM node, string searchCriteria, TreeItemM parentNode)
        {
            if (node.ChildTreeItems.Any())
            {
                node.ChildTreeItems.ToList().ForEach(treeItem =>
                {
                    // या तो खुद फँसता है, या चाइल्ड्स से मैच करता है
                    bool itemOrChildMatch = _searchTree(treeItem, searchCriteria, node) || treeItem.IsFinding;

                    if (itemOrChildMatch)
                    {
                        _markParentAsFound(treeItem, node);
                    }

                    // Once any child matches, every child of this node gets IsFinding, including
                    // siblings not yet visited, which then count as matches on their own turn.
                    // Example: P has children A, B and C, and only A matches; A's turn marks A, B,
                    // C and P.
                    foreach (TreeItemM item in node.ChildTreeItems)
                    {
                        item.IsFinding = item.IsFinding || itemOrChildMatch;
                    }
                });
            }

            bool isFinding = _isCriteriaMatched(node);

            if (isFinding)
            {
                
                _markParentAsFound(node, parentNode);
            }
            else if(node.IsFinding)
            {
                if (((parentNode != null) && parentNode.IsFinding) == true)
                {
                    _markParentAsFound(node, parentNode);
                }
            }
            // This runs once per visited node, and each run rebuilds the static rslt and
            // model.TreeItems from scratch.
            cleanNotFinding(this.CatalogM, rslt);

            return isFinding;
        }

        /// <summary>
        /// Always returns true. A root passes a null parentNode and so marks only itself.
        /// </summary>
        private bool _markParentAsFound(TreeItemM node, TreeItemM parentNode)
        {
            node.IsFinding = true;

            if (parentNode != null)
            {
                parentNode.IsFinding = true;
            }

            return true;
        }
        /// <summary>
        /// Static, so one list is shared by every instance of this class; cleanNotFinding clears
        /// and refills it with the pruned roots.
        /// </summary>
        static List<TreeItemM> rslt = new List<TreeItemM>();
        /// <summary>
        /// Copies the clone tree, prunes branches with no found node, and puts the kept roots in
        /// result in place of its earlier content, then copies them into model.TreeItems in place
        /// of its earlier items.
        /// </summary>
        private void cleanNotFinding(CatalogM model, List<TreeItemM> result)
        {
            result.Clear();
            ObservableCollection<TreeItemM> modelTreeItems = new ObservableCollection<TreeItemM>();
            fillTreeItemCall(model.TreeItemsClone, modelTreeItems);
            
            foreach (TreeItemM treeItem in modelTreeItems.ToList())
            {
                TreeItemM copyItem = null;
                // doClean sets copyItem whether or not the root is kept, but only kept roots are
                // added.
                if (doClean(treeItem, null, ref copyItem))
                {
                    result.Add(copyItem);
                }
            }

             model.TreeItems.Clear();
             fillTreeItemCall(result, model.TreeItems);
            
        }

        /// <summary>
        /// Deep-copies a tree into result without clearing it first, keeping CategoryID, Name,
        /// ItemDescription, Image and IsFinding. The counter restarts at 1 on every call, including
        /// each recursive call, so Ids number siblings only: two roots with two children each get
        /// Ids 1 and 2, and each root's children are again 1 and 2.
        /// </summary>
        private void fillTreeItemCall(List<TreeItemM> model, ObservableCollection<TreeItemM> result)
        {
            

            long gCnt = 1;
            foreach (TreeItemM treeItem in model)
            {
                TreeItemM treeItemClone = new TreeItemM(treeItem.CategoryID, treeItem.Name, treeItem.ItemDescription, treeItem.Image, this);
                treeItemClone.IsFinding = treeItem.IsFinding;
                treeItemClone.Id = gCnt++;
                result.Add(treeItemClone);
                if ((treeItem.ChildTreeItems != null) && (treeItem.ChildTreeItems.Count > 0))
                {
                    fillTreeItemCall(treeItem.ChildTreeItems.ToList(), treeItemClone.ChildTreeItems);
                }
            }
        }
        /// <summary>
        /// Builds a pruned copy that holds only Id, CategoryID, Name and the kept children; the
        /// local rslt hides the static field of the same name. A node is kept when its IsFinding is
        /// set or any child is kept. Example: A (not found) with leaf children B (found) and C (not
        /// found) yields A with only B.
        /// </summary>
        private bool doClean(TreeItemM treeItemM, TreeItemM treeItemPar, ref TreeItemM copyItem)
        {
            bool rslt = false;

            copyItem = new TreeItemM();
            copyItem.Id = treeItemM.Id;
            copyItem.CategoryID = treeItemM.CategoryID;
            copyItem.Name = treeItemM.Name;
            
            if (treeItemM.ChildTreeItems.Count > 0)
            {
                List<TreeItemM> ch = new List<TreeItemM>();
                foreach (TreeItemM treeItem in treeItemM.ChildTreeItems)
                {
                    var rsltDoClean = new TreeItemM();
                    if (doClean(treeItem, treeItemM, ref rsltDoClean))
                    {
                        ch.Add(rsltDoClean);
                        rslt = true;
                    }
                }
                copyItem.ChildTreeItems.AddRange(ch);
            }

            if ((treeItemM.ChildTreeItems.Count == 0) && (treeItemM.IsFinding == false))
            {
                rslt = false;
            }
            else if ((treeItemM.ChildTreeItems.Count == 0) && (treeItemM.IsFinding == true))
            {
                rslt = true;
            }    

            if (treeItemM.IsFinding)
            {
                rslt = true;
            }
            
               
            return rslt;
        }

        private bool CanSearchCatalog()
        {
            return true;
        }

        /// <summary>
        /// Blank text matches every node. Otherwise Name is tested first and ItemDescription only
        /// if Name fails, with the ordinal, case-sensitive string.Contains: "Valve" matches "Ball
        /// Valve" but not "ball valve".
        /// </summary>
        private bool _isCriteriaMatched(TreeItemM model)
        {
            if (string.IsNullOrWhiteSpace(this.SearchCriteria))
            {
                return true;
            }

            bool result = false;
            result = model.Name.Contains(this.SearchCriteria);

            if (result)
            {
                return result;
            }

            result = model.ItemDescription.Contains(this.SearchCriteria);

            return result;
        }

        public bool IsRefreshTree(object param)
        {
            return true;
        }
    }
}
