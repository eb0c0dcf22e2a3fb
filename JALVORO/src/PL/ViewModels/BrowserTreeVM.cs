/*
 * View model for a browser tree that exposes a collection of TreeItemViewModel nodes, the current
 * filter criteria string, and two bindable commands for clearing the filter and searching. It
 * holds a CatalogM, either created by default or passed in. Its properties are plain fields that
 * assign without raising PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JALVORO.PL.Models;

namespace JALVORO.PL.ViewModels
{
    public class BrowserTreeVM : BindableViewModel
    {
        #region members


        private ObservableCollection<TreeItemViewModel> _NodesColl;
        /// <summary>
        /// Array of Node Infos
        /// </summary>
        public ObservableCollection<TreeItemViewModel> NodesColl
        {
            get { return _NodesColl; }
            // Replacing the collection does not call Notify, so bound views are not told that a
            // different collection instance is now in place.
            set { _NodesColl = value; }
        }

        private string _CurrentCriteria;
        public string CurrentCriteria
        {
            get { return _CurrentCriteria; }
            set { _CurrentCriteria = value; }
        }

        /// <summary>
        /// Starts as a new CatalogM; the CatalogM constructor overwrites it with the argument,
        /// which may be null.
        /// </summary>
        private readonly CatalogM _cat = new CatalogM();
        #endregion

        #region Ctor
        public BrowserTreeVM()
        {
        }
        public BrowserTreeVM(CatalogM cat)
        {
            _cat = cat;
        }

        #endregion

        #region ICmds
        /// <summary>
        /// UI Commands
        /// </summary>
        private ICommand _clearFilterCmd;
        public ICommand ClearFilterCmd
        {
            get { return _clearFilterCmd; }
            set { _clearFilterCmd = value; }
        }

        private ICommand _searchCmd;
        public ICommand SearchCmd
        {
            get { return _searchCmd; }
            set { _searchCmd = value; }
        }

        private void _cmdInit()
        {
        }
        /// <summary>
        /// Returns true unconditionally, so clearing is always allowed.
        /// </summary>
        public bool canClearFilter() { return true; }
        private void onClearFilter(object o)
        {
        }

        /// <summary>
        /// Likewise always true, so the search command is never disabled.
        /// </summary>
        public bool canSearch() { return true; }
        private void onSearch(object o)
        {
        }
        #endregion

        #region Filters

        /// <summary>
        /// _Apply Filter V2 with Tree
        /// </summary>
        private void _applyFilter_v2()
        {
        }

        /// <summary>
        /// Apply all Criteria based filters
        /// </summary>
        public void ApplyFilter()
        {
        }

        /// <summary>
        /// Filter Recursively
        /// </summary>
        /// <param name="node"></param>
        private void UpdateNode(TreeItemViewModel node)
        {
        }
        #endregion
    }


}
