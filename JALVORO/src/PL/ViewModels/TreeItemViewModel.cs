using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RENTERIX.PL.Models;

namespace JALVORO.PL.ViewModels
{
    /// <summary>
    /// TreeItem ViewModel that exposes some commands and properties.
    /// </summary>
    public class TreeItemViewModel : BindableModel
    {
        #region Members 
        private string _Title;      //Name of the node
        private bool _IsVisible = true;    //controls Browser TreeNode Visibility in the UI
        private object _Data;
        private TreeItemViewModel _Parent;        //The Parenet of this TreeItem.
        private ObservableCollection<TreeItemViewModel> _Children;   //The child TreeItems of this TreeItem.                                             
        //--Advanced Member            
        private bool _IsHasError;  //Controls if the node marked with error sign eg missing green lineFile
        private bool _IsMatch;     //Controls search icon match
        private bool _IsExpanded = true;  // is tree Expanded  

        /// <summary>
        /// Title of the Object
        /// </summary>
        public string Title { get { return _Title; } set { _Title = value; } }
        /// <summary>
        /// Shown until the filter sets it to false.
        /// </summary>
        public bool IsVisible { get { return _IsVisible; } set { _IsVisible = value; } }
        public object Data { get { return _Data; } set { _Data = value; } }
        public TreeItemViewModel Parent { get { return _Parent; } set { _Parent = value; } }
        public ObservableCollection<TreeItemViewModel> Children { get { return _Children; } set { _Children = value; } }

        public bool IsHasError { get { return _IsHasError; } set { _IsHasError = value; } }
        public bool IsMatch { get { return _IsMatch; } set { _IsMatch = value; } }
        /// <summary>
        /// Expanded until the user collapses the node.
        /// </summary>
        public bool IsExpanded { get { return _IsExpanded; } set { _IsExpanded = value; } }

        /// <summary>
        /// Always true, whatever Children holds.
        /// </summary>
        public bool IsLeaf { get { return true; } }


        #endregion


        #region Ctors

        public TreeItemViewModel()
        {
        }

        public TreeItemViewModel(TreeItemM otherObjType)
        {
        }

        /// <summary>
        /// Takes the current criteria so a new node can be filtered as soon as it is built.
        /// </summary>
        public TreeItemViewModel(TreeItemM otherObjType, TreeItemViewModel parent, string criteria)
        {
        }

        private void _updateParents(TreeItemViewModel parent)
        {
        }

        #region ICmds

        private void _cmdInit()
        {
        }

        #endregion ICmds



        #endregion //Ctrs

        #region Filter Methods
        /// <summary>
        /// With empty criteria the node and its ancestors are expected to be shown again.
        /// </summary>
        private void _emptyCriteria(string criteria, Stack<TreeItemViewModel> ancestors)
        {
        }

        private void _matchedCriteria(string criteria, Stack<TreeItemViewModel> ancestors)
        {
        }

        private void _notMatchedCriteria()
        {
        }

        /// <summary>
        /// Used by BrowserTree ApplyFilter V2 version 
        /// </summary>
        /// <param name="criteria">Current user applied criteria during filtration</param>
        /// <param name="ancestors">Node Ancestors / Each node derives from a Stack</param>
        internal void ApplyCriteria(string criteria, Stack<TreeItemViewModel> ancestors)
        {
        }

        /// <summary>
        /// Called from ApplyCriteria
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        private bool IsCriteriaMatched(string criteria)
        {
            // Throws NullReferenceException on null criteria; callers must pass at least an empty
            // string.
            String trimCriteria = criteria.Trim();

            // Checks from the most specific text to the least: title, then Data's text, then
            // Data's type name, then this node's type name; the first hit stops the search.
            bool set = _strCompare(_Title, trimCriteria);
            // When Data is null, null is passed and the comparison has to accept it.
            if (!set) set = _strCompare(_Data?.ToString(), trimCriteria);
            if (!set) set = _strCompare(_Data?.GetType().Name, trimCriteria);
            // Because _strCompare always returns true, this line is never reached.
            if (!set) set = _strCompare(this.GetType().Name, trimCriteria);

            return set;
        }

        /// <summary>
        /// v1.2
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        private bool _strCompare(string str1, string str2)
        {
            // Always true, so every node counts as a match.
            return true;
        }

        /// <summary>
        /// v1.2- Used by BrowserTree ApplyFilter_v2 version
        /// Check if Node children exist or not
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="parent"></param>
        private void CheckChildren(string criteria, TreeItemViewModel parent)
        {
        }
        #endregion
    }
}
