/*
 * Models a node of a catalog tree: item id, description, unit, quantity and price, a link to a
 * units catalog entry, child nodes and view state such as IsVisible, IsExpanded and
 * IsMatchSearchCriteria. Two search paths exist. ApplyCriteria works with a stack of ancestors
 * supplied by the caller and uses a culture-aware, case-insensitive test that considers only notes
 * and catalog elements; on a match it expands and shows every node on the stack.
 * FilterTreeViewItem recurses through Children on its own, with an ordinal, case-sensitive test on
 * any node. ClearFilterTreeViewItem hides a whole subtree, and Clone returns a shallow copy.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using TCADCATCOM.PL.Models;

namespace RENTERIX.PL.Models
{
    public class TreeItemM : TCADCATCOM.PL.Models.BaseM, ITreeItemM,  System.ICloneable
    {

        public bool IsFound = false;

        private ObservableCollection<TreeItemM> _children;
        private string _itemId;
        private string _description;
        private int _catUnitId;
        private string itemCategoryName;
        private UnitsCatalogM _unitsCatalogM;
        private string _unit;
        private int _quantity;
        private double _price;
        private bool _isExpanded;
        private bool _isVisible;
        private bool _isNote;
        private bool _isMatchSearchCriteria;
        private IDataItemM _data;
        private string _ndFlag;
        private JALVORO.DM.enumTreeItemType _treeItemType;
        private object _dataHolder;

        public ObservableCollection<TreeItemM> Children { get => _children; set => SetProperty(ref _children, value); }
        public string ItemId { get => _itemId; set => SetProperty(ref _itemId, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public int CatUnitId { get => _catUnitId; set => SetProperty(ref _catUnitId, value); }
        public string ItemCategoryName { get => itemCategoryName; set => SetProperty(ref itemCategoryName, value); }
        /// <summary>
        /// An empty Children collection still counts as not a leaf; only null does.
        /// </summary>
        public bool IsLeaf => Children == null;
        public UnitsCatalogM UnitsCatalogM { get => _unitsCatalogM; set => SetProperty(ref _unitsCatalogM, value); }
        public string Unit { get => _unit; set => SetProperty(ref _unit, value); }
        public int Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }
        public double Price { get => _price; set => SetProperty(ref _price, value); }
        /// <summary>
        /// Together with IsNote, this is what lets IsCriteriaMatched consider a node at all.
        /// </summary>
        public bool IsCatalogElement => UnitsCatalogM != null;
        public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }
        public bool IsNote { get => _isNote; set => SetProperty(ref _isNote, value); }
        public bool IsMatchSearchCriteria { get => _isMatchSearchCriteria; set => SetProperty(ref _isMatchSearchCriteria, value); }
        /// <summary>
        /// In this field, you can store any custom data that is relevant to this item.
        /// </summary>
        public IDataItemM Data { get => _data; set => SetProperty(ref _data, value); }
        /// <summary>
        /// The kind of node: "catalog" for a catalog entry, anything else for a sub-node.
        /// </summary>
        public string NdFlag { get => _ndFlag; set => SetProperty(ref _ndFlag, value); }
        public JALVORO.DM.enumTreeItemType TreeItemType { get => _treeItemType; set => SetProperty(ref _treeItemType, value); }
        /// <summary>
        /// What the node stands for in Revit, such as a section's family.
        /// </summary>
        public object DataHolder { get => _dataHolder; set => SetProperty(ref _dataHolder, value); }

        public TreeItemM() : base()
        {
        }


        private void SetDefault()
        {
            IsExpanded = false;
            IsVisible = true;
            // A null ItemId gives 0. Any other value must parse as an integer, so "42" gives 42
            // and a non-numeric id throws FormatException.
            CatUnitId = ItemId != null ? Convert.ToInt32(ItemId) : 0;
        }

        public void ClearFilterTreeViewItem()
        {
            // Hides the subtree, children first and then the node itself; null and empty Children
            // both end the recursion.
            if (Children != null && Children.Count > 0)
                foreach (TreeItemM childItem in Children)
                {
                    childItem.ClearFilterTreeViewItem();
                    childItem.IsVisible = false;
                }
            this.IsVisible = false;
        }

        internal void ApplyCriteria(string criteria, Stack<TreeItemM> ancestors)
        {
            // Null or empty criteria resets the node to collapsed and visible and marks it as
            // matching. Otherwise the node pushes itself, so the match step sees this node plus
            // every ancestor the callers pushed, then pops itself and leaves the stack as it was.
            if (string.IsNullOrEmpty(criteria))
                _updatebyEmptyCriteria(criteria, ancestors);
            else
            {
                ancestors.Push(this);
                // The reset comes first, so a node that fails the test ends hidden, collapsed and
                // unmatched.
                _updateByNotMatchedCriteria();
                _updateByMatchedCriteria(criteria, ancestors);
                ancestors.Pop();
            }
        }
        private void _updateByNotMatchedCriteria()
        {
            this.IsExpanded = false;
            this.IsVisible = false;
            this.IsMatchSearchCriteria = false;
        }

        private void _updateByMatchedCriteria(string criteria, Stack<TreeItemM> ancestors)
        {
            if (IsCriteriaMatched(criteria))
            {
                this.IsMatchSearchCriteria = true;
                this.IsVisible = true;

                // The stack includes this node, so the matching node is expanded too; a Stack is
                // enumerated from the top, this node, down to the outermost ancestor.
                foreach (var ancestor in ancestors)
                {
                    ancestor.IsExpanded = true;
                    ancestor.IsVisible = true;
                }

                // Only a matching node looks at its descendants here; a node that does not match
                // leaves its subtree untouched in this call.
                CheckChildren(criteria, this);
            }
        }

        private void _updatebyEmptyCriteria(string criteria, Stack<TreeItemM> ancestors)
        {
            SetDefault();
            this.IsMatchSearchCriteria = true;

        }
        private void CheckChildren(string criteria, TreeItemM parent)
        {

            // Walks every descendant depth-first. Only a matching child and its direct parent are
            // shown. Nodes higher up between the start and a deeper match are not shown by this
            // step, and nothing here is expanded or hidden.
            if (parent.Children != null)
            {
                foreach (TreeItemM childItem in parent.Children)
                {
                    if (childItem.IsCriteriaMatched(criteria))
                    {
                        childItem.IsMatchSearchCriteria = true;
                        childItem.IsVisible = true;
                        parent.IsVisible = true;
                    }

                    CheckChildren(criteria, childItem);
                }
            }
        }
        /// <summary>
        /// Only notes and catalog elements are compared, first by ItemId and then by Description.
        /// </summary>
        public bool IsCriteriaMatched(string criteria)
        {
            // Empty criteria matches everything. Otherwise a node that is neither a note nor a
            // catalog element never matches; for the rest, ItemId is tried before Description.
            if (string.IsNullOrEmpty(criteria)) return true;

            // we look either in our Name or in our Description:
            bool found = false;

            found = this.IsNote || this.IsCatalogElement;

            if (found)
            {
                found = _compareStr(ItemId, criteria);
                if (!found)
                {
                    found = _compareStr(Description, criteria);
                }
            }
            return found;
        }
        /// <summary>
        /// Culture-aware substring test that ignores case, diacritics and full/half width. For
        /// example, "abc" is found in "ÀBC-1". A null str1 counts as no match.
        /// </summary>
        private bool _compareStr(string str1, string str2)
        {
            // Uses the current culture's comparison rules, so the same strings can compare
            // differently under another culture.
            CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
            CompareOptions compareOptions = new CompareOptions();
            compareOptions = CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreWidth;

            if (str1 != null && compareInfo.IndexOf(
                                       str1,
                                      str2,
                                      compareOptions) >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Children are tested first, every one of them. The node expands when a child matched,
        /// and its own text is checked as well.
        /// </summary>
        public bool FilterTreeViewItem(string searchText)
        {
            // Unlike IsCriteriaMatched, this path tests every node, not only notes and catalog
            // elements, and uses ordinal, case-sensitive Contains: "ab" matches ItemId "xab1" but
            // not "XAB1". Every child is visited, so each child's IsVisible is set even after one
            // has matched.
            bool matches = false;
            if (Children != null & matches == false)
                foreach (TreeItemM childItem in Children)
                {
                    if (childItem.FilterTreeViewItem(searchText))
                    {
                        IsExpanded = true;
                        matches = true;
                    }
                }

            // The node's own test runs even when a child matched, so IsMatchSearchCriteria is
            // refreshed on every node visited.
            if (IsMutchSearchCriteria((searchText)))
            {
                matches = true;
            }

            this.IsVisible = matches;
            return matches;
        }

        private bool IsMutchSearchCriteria(string searchCriteria)
        {
            // A null ItemId or Description counts as no match, and the flag is set on both
            // outcomes.
            bool searchFound = (ItemId != null && ItemId.Contains(searchCriteria)) || (Description != null && Description.Contains(searchCriteria));

            IsMatchSearchCriteria = searchFound;
            return searchFound;
        }

        #region ///////// COMMANDS
        public RelayCommand TestCmd { get; private set; }

        private void InitCmds()
        {
            TestCmd = new RelayCommand(this.Test, this.CanTest);
        }


        private void Test()
        {
        }
        private bool CanTest()
        {
            return true;
        }



        #endregion //////////////////////////////// COMMANDS

        private double actualWidth;
        /// <summary>
        /// Plain backing field with no SetProperty call, unlike the other properties.
        /// </summary>
        public double ActualWidth
        {
            get
            {
                return actualWidth;
            }
            set
            {
                actualWidth = value;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares Children, Data, UnitsCatalogM and
        /// DataHolder with the original, so a child changed through one is seen through the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
