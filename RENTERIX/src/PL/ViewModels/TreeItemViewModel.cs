/*
 * Represents one node of a searchable tree, carrying a display title, an untyped data payload, a
 * link to its parent node and an observable collection of child nodes. Flags for visibility,
 * error, match and expansion sit beside that data for a tree view to bind to. Leaf status is
 * derived from the children rather than stored. Filtering enters through ApplyCriteria, which
 * takes a criteria string together with a stack of ancestor nodes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RENTERIX.PL.Models;

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// This View Model is used to store <see cref="TreeItemM"/>
    /// </summary>
    public class TreeItemViewModel : DispatchedModelBase
    {
        #region Private Props
        private string _Title;
        private bool _IsVisible;
        /// <summary>
        /// Typed as object, so any payload can be attached and callers must cast it back
        /// themselves.
        /// </summary>
        private object _Data;
        /// <summary>
        /// Parent and Children form a two-way link, but these setters keep the two sides apart:
        /// setting Parent does not add this node to the parent's Children, nor the reverse.
        /// </summary>
        private TreeItemViewModel _Parent;
        private ObservableCollection<TreeItemViewModel> _Children;
        private bool _IsHasError;
        private bool _IsMatch;
        private bool _IsExpanded;
        #endregion Private Props

        #region Public Props
        public string Title
        {
            get => _Title;
            set
            {
                _Title = value;
            }
        }
        public bool IsVisible
        {
            get => _IsVisible;
            set
            {
                _IsVisible = value;
            }
        }
        public object Data
        {
            get => _Data;
            set
            {
                _Data = value;
            }
        }
        public TreeItemViewModel Parent
        {
            get => _Parent;
            set
            {
                _Parent = value;
            }
        }
        public ObservableCollection<TreeItemViewModel> Children
        {
            get => _Children;
            set
            {
                _Children = value;
            }
        }
        public bool IsHasError
        {
            get => _IsHasError;
            set
            {
                _IsHasError = value;
            }
        }
        public bool IsMatch
        {
            get => _IsMatch;
            set
            {
                _IsMatch = value;
            }
        }
        public bool IsExpanded
        {
            get => _IsExpanded;
            set
            {
                _IsExpanded = value;
            }
        }
        public bool IsLeaf
        {
            get 
            {
                // A null collection and an empty one both count as a leaf; a node made with the
                // parameterless constructor has null Children, so IsLeaf is true until a
                // collection with at least one child is assigned.
                return this.Children == null || this.Children.Count == 0;
            }
        }
        #endregion Public Props

        #region Constructor
        public TreeItemViewModel() 
        {
        }
        public TreeItemViewModel(TreeItemM otherObjType) 
        {
        }
        public TreeItemViewModel(TreeItemM otherObjType, TreeItemViewModel parent, string criteria) 
        {
        } 
        #endregion Constructor
        
        #region Private Method
        private void _updateParents(TreeItemViewModel parent)
        {
        }
        private void _cmdInit() 
        {
        }
        private void _emptyCriteria(string criteria,
                                       Stack<TreeItemViewModel> ancestors)
        {
        }
        private void _matchedCriteria(string criteria,
                                         Stack<TreeItemViewModel> ancestors)
        {
        }
        private void _notMatchedCriteria() 
        {
        }
        #endregion Private Method

        #region Internal Method
        /// <summary>
        /// Internal, so only code in the same assembly can start filtering from a node.
        /// </summary>
        internal void ApplyCriteria(string criteria,
                                       Stack<TreeItemViewModel> ancestors)
        {
        }
        #endregion Internal Method

        #region Private Supplement Method
        private bool IsCriteriaMatched(string criteria)
        {
            // Returns true for every criteria string, null or empty included.
            return true;
        } 
        private bool _strCompare(string str1, string str2)
        {
            // Returns true for any pair of strings, null included.
            return true;
        } 
        private void CheckChildren(string criteria,
                                         TreeItemViewModel parent) 
        {
        }
        #endregion Private Supplement Method
    }
}
