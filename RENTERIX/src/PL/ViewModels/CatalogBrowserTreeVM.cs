/*
 * Lets the user browse a catalog as a tree, reload it from the catalog table, open the tree editor
 * and filter the tree by a search text. IsRefreshTree takes the CatalogM from the view's parameter
 * and gives it a fresh TreeItem collection whose changes trigger Refresh. The load, clear and
 * search commands then read and replace that CatalogM, so it must be set before they run. A search
 * marks matching nodes and their ancestors in a deep copy of TreeItem and collects the copy in the
 * static rslt list. It then passes RootItem and rslt to cleanNotFinding and refills TreeItem from
 * rslt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using TCADCATCOM.DL.Models;
using TCADCATCOM.PL.Constants;
using TCADCATCOM.PL.Manager;
using RENTERIX.PL.Constants;
using RENTERIX.PL.Helpers;
using RENTERIX.PL.Managers;
using RENTERIX.PL.Models;
using RENTERIX.PL.Views;
using RENTERIX.Resources.Localization.Views;

namespace RENTERIX.PL.ViewModels
{
    public class CatalogBrowserTreeVM : BaseVM
    {
        #region Fields
        private CatalogM _catalogM;

        private bool _isShowId;

        private bool _isEnabledSearchTxt;

        private bool _isReadOnly;

        /// <summary>
        /// The field is static, so every instance shares one result list; OnSearchCatalog clears it
        /// before each search.
        /// </summary>
        private static List<TreeItemM> rslt = new List<TreeItemM>();

        private List<CatalogUnitDefinition> _catalogUnitDefinitions;

        private string _searchCriteria;
        #endregion

        #region Properties
        public CatalogM CatalogM
        {
            get { return _catalogM; }
            set { _catalogM = value; }
        }

        public bool IsShowId
        {
            get { return _isShowId; }

            set { _isShowId = value; }
        }

        public bool IsEnabledSearchTxt
        {
            get { return _isEnabledSearchTxt; }

            set { _isEnabledSearchTxt = value; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }

            set { _isReadOnly = value; }
        }

        public List<CatalogUnitDefinition> CatalogUnitDefinitions
        {
            get { return _catalogUnitDefinitions; }
            set { this._catalogUnitDefinitions = value; }
        }

        public string SearchCriteria
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CatalogBrowserTreeVM()
        {
            _initCommands();
        }

        #region Commands
        public RelayCommand LoadCatalogDataCmd { get; private set; }

        public RelayCommand BtnRTLCmd { get; private set; }

        public RelayCommand ShowCatalogEditorCmd { get; private set; }

        public RelayCommand ClearBtnCmd { get; private set; }

        public RelayCommand SearchCatalogCmd { get; private set; }
        #endregion

        #region Command Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _initCommands()
        {
            LoadCatalogDataCmd = new RelayCommand(OnLoadCatalogData, CanLoadCatalogData);
            BtnRTLCmd = new RelayCommand(OnBtnRTL, CanBtnRTL);
            ShowCatalogEditorCmd = new RelayCommand(OnShowCatalogEditor, CanShowCatalogEditor);
            ClearBtnCmd = new RelayCommand(OnClearBtn, CanClearBtn);
            SearchCatalogCmd = new RelayCommand(OnSearchCatalog, CanSearchCatalog);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowCatalogEditor()
        {
            var vm = new CatalogTreeEditorVM();
            var view = new CatalogTreeEditorView();
            view.DataContext = vm;
            // The editor opens modally. The returned result is not read, and the browser's tree is
            // not reloaded afterwards.
            bool? dialogResult = view.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanShowCatalogEditor() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanBtnRTL() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBtnRTL()
        {
            // A fresh CatalogM is needed because OnLoadCatalogData writes CatalogM.Catalog before
            // replacing it. No Refresh runs after RTL replaces CatalogM, which is why the message
            // reports that the tree view was not updated.
            CatalogM = new CatalogM();
            OnLoadCatalogData();
            CatalogM = CatalogIO.RTL(this.CatalogM);
            Txt info = new Txt();
            Message.Show(Txt.ProcessSuccessful + Txt.Colon + info.TreeViewNotUpdated);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoadCatalogData()
        {
            // CatalogM must not be null here. Its Catalog receives the table rows, and then
            // CatalogM is replaced by the tree that BuildCatalogOaTree builds from them; ret is
            // not checked.
            CatalogM.Catalog = CatalogManager.Table.GetList();
            OzResult ret = new OzResult();
            CatalogM = CatalogIO.BuildCatalogOaTree(CatalogM.Catalog, out ret, false);
            Refresh();
            this.CatalogUnitDefinitions = UnitDefinitionManager.GetAll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanLoadCatalogData() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClearBtn()
        {
            OnLoadCatalogData();
            // Reloading rebuilds the full, unfiltered tree, and the search box then shows the
            // localized SearchResuts text.
            SearchCriteria = Resources.Localization.Resources.SearchResuts;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanClearBtn() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _runSearch()
        {
            if (CatalogM.TreeItem is null)
                CatalogM.TreeItem = new ObservableCollection<TreeItemM>();

            // The search marks the list returned by DeepCopyByWCF, not TreeItem's own list.
            var tmp = CatalogM.TreeItem.DeepCopyByWCF().ToList();

            foreach (var node in tmp)
            {
                // Each top-level node of the copy is searched with its whole subtree.
                this._searchTree(node, SearchCriteria, null);
            }

            // The marked copy is the search result that the tree is rebuilt from.
            rslt.AddRange(tmp);
            // cleanNotFinding compares RootItem only with the first top-level node of the copy.
            cleanNotFinding(CatalogM, rslt);
            this.CatalogM.IsSearchRunned = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSearchCatalog()
        {
            // An empty root means nothing has been loaded yet, so the catalog is loaded before the
            // search.
            if (CatalogM.RootItem.Child.Count() == 0) OnLoadCatalogData();

            rslt.Clear();
            _runSearch();
            CatalogM.TreeItem.Clear();
            fillTreeItemCall(rslt, CatalogM.TreeItem);
            Refresh();
            // rslt holds every top-level node of the copy whether or not it matched, so this is
            // true whenever the tree had at least one top-level node.
            this.CatalogM.IsAnyResultFind = rslt.Any();
        }

        /// <summary>
        /// Returns whether node ends up marked. Finding is reset first and is then set either by a
        /// direct match or by a matching descendant. Example for A &gt; B &gt; C where only C
        /// matches: C marks B, B's true result marks A, and A has a null parent, so it marks
        /// nothing above itself; all three end true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool _searchTree(TreeItemM node, string searchCriteria, TreeItemM parentNode)
        {
            node.Finding = false;
            if (_isCriteriaMatched(node))
            {
                node.Finding = true;
                _markParentAsFound(node, parentNode);
            }

            // Child nodes are visited too; a match below marks this node and, through it, its
            // parent.
            foreach (var child in node.Child)
            {
                if (this._searchTree(child, searchCriteria, node))
                    _markParentAsFound(node, parentNode);
            }

            return node.Finding == true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool _markParentAsFound(TreeItemM node, TreeItemM parentNode)
        {
            // Top-level nodes get a null parent, so nothing is marked for them and false is
            // returned.
            if (node is null || parentNode is null)
            {
                return default;
            }

            parentNode.Finding = true;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cleanNotFinding(CatalogM model, List<TreeItemM> result)
        {
            var treeItem = model.RootItem;
            // doClean pairs each child of RootItem with a child of the first result node by
            // UniqueId.
            var resultItem = result.FirstOrDefault();

            foreach (var item in treeItem.Child)
            {
                doClean(treeItem, item, ref resultItem);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fillTreeItemCall(List<TreeItemM> model, ObservableCollection<TreeItemM> result)
        {
            // Each Add raises CollectionChanged on result. In a collection set up by
            // IsRefreshTree, that calls Refresh once per node.
            TreeItemM[] tmp = new TreeItemM[model.Count];
            model.CopyTo(tmp);
            foreach (var node in tmp)
            {
                result.Add(node);
            }
        }

        /// <summary>
        /// Returns false on every path; the work done here is the removal or the recursion. It
        /// stops when either node is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool doClean(TreeItemM treeItemM, TreeItemM treeItemPar, ref TreeItemM copyItem)
        {
            if (treeItemM == null || copyItem == null) return false;

            // First throws InvalidOperationException when the copy has no child with the same
            // UniqueId, so both trees must hold the same nodes.
            var found = copyItem.Child.Where(a => a.UniqueId == treeItemPar.UniqueId).First();

            if (found.Finding != null || copyItem.Finding != null)
            {
                // When the copy is marked, the node's children are checked against the copy's
                // children. When it is unmarked, the copy is passed to Remove on the original's
                // child list.
                if (found.Finding.Value)
                {
                    var tmpChild = treeItemPar.Child;
                    foreach (var item in tmpChild)
                    {
                        doClean(treeItemM, item, ref found);
                    }
                }
                else
                    treeItemPar.Child.Remove(found);
            }

            return false;
        }

        /// <summary>
        /// Search is enabled only for non-blank criteria, which also keeps _isCriteriaMatched from
        /// calling ToLower on null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanSearchCatalog() => !string.IsNullOrWhiteSpace(this.SearchCriteria);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool _isCriteriaMatched(TreeItemM model)
        {
            // Matching is a case-insensitive substring test on StrValue, and a null StrValue never
            // matches. Example: criteria "steel" matches "Stainless STEEL". The checks try price
            // first, then brand, then any attribute except the parameters attribute.
            if (model.Catalog.Any(i => i.AttributeName == CatalogConstants.CatalogPriceAttributeName &&
                                       (i.StrValue?.ToLower().Contains(SearchCriteria.ToLower()) ?? false)))
            {
                return true;
            }

            if (model.Catalog.Any(i => i.AttributeName == CatalogConstants.CatalogBrandAtributeName &&
                                       (i.StrValue?.ToLower().Contains(SearchCriteria.ToLower()) ?? false)))
            {
                return true;
            }


            return model.Catalog
                .Any(a => a.AttributeName != CatalogConstants.CatalogParametersAttributeName &&
                          (a.StrValue?.ToLower().Contains(SearchCriteria.ToLower()) ?? false));
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRefreshTree(object param)
        {
            // param must be a non-null sequence, and only its first element is used. A first
            // element that is not a CatalogM leaves CatalogM null, and the method returns false.
            CatalogM = (from p in ((IEnumerable<object>)param) select p).FirstOrDefault() as CatalogM;

            if (CatalogM is null) return default;

            CatalogM.TreeItem = new ObservableCollection<TreeItemM>();
            // Every change to this new collection calls Refresh.
            CatalogM.TreeItem.CollectionChanged += delegate
            {
                Refresh();
            };

            this.CatalogM.IsAnyResultFind = false;

            return true;
        }
    }
}
