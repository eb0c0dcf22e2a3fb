/*
 * View model for a filterable tree node whose name and child list are fixed at construction.
 * ApplyCriteria walks the tree depth first, carrying a stack of the non-matching ancestors above
 * the current node. When a node's name contains the criteria, every ancestor on that stack is
 * marked as a match and expanded, so the match becomes visible.
 */
using ShareAppData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoAreaMTUI.ViewModel
{
    public class TreeNodeViewModel : ViewModelBase
    {
        private readonly ObservableCollection<TreeNodeViewModel> children;
        private readonly string name;

        private bool expanded = false;

        private bool match;

        public TreeNodeViewModel(string name, IEnumerable<TreeNodeViewModel> children)
        {
            this.name = name;
            this.children = new ObservableCollection<TreeNodeViewModel>(children);
        }

        public TreeNodeViewModel(string name)
            : this(name, Enumerable.Empty<TreeNodeViewModel>())
        {
        }

        /// <summary>
        /// Case-insensitive substring test. A null Name never matches, and an empty criteria
        /// matches every non-null name because IndexOf returns 0.
        /// </summary>
        private bool IsCriteriaMatched(string criteria)
        {
            return
                this.Name != null
                && this.Name.IndexOf(criteria, StringComparison.OrdinalIgnoreCase) > -1;
        }

        /// <summary>
        /// Example: Root &gt; Floor &gt; "Wall" with criteria "wal". Root and Floor fail and are
        /// pushed, so "Wall" matches and sets IsMatch and IsExpanded on both. A matched node's
        /// children are not visited. Callers pass a non-null stack, empty at the top.
        /// </summary>
        public void ApplyCriteria(string criteria, Stack<TreeNodeViewModel> ancestors)
        {
            if (this.IsCriteriaMatched(criteria))
            {
                this.IsExpanded = false;
                this.IsMatch = true;
                ancestors
                    .ToList()
                    .ForEach(a => a.IsMatch = a.IsExpanded = true);
            }
            else
            {
                this.IsMatch = false;
                if (this.IsExpanded == false)
                {
                    this.IsExpanded = false;
                }
                // Copied so siblings each extend their own path. The copy's reversed order is
                // harmless because ancestors are only enumerated.
                var ancestry = new Stack<TreeNodeViewModel>(ancestors);
                ancestry.Push(this);
                this.children.ToList().ForEach(c => c.ApplyCriteria(criteria, ancestry));
            }
        }

        public IEnumerable<TreeNodeViewModel> Children
        {
            get
            {
                return this.children;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.expanded;
            }
            set
            {
                // Notifies only on an actual change, so repeated filtering doesn't flood bindings.
                if (value != this.expanded)
                {
                    this.expanded = value;
                    this.OnPropChange("IsExpanded");
                }
            }
        }

        public bool IsMatch
        {
            get
            {
                return this.match;
            }
            set
            {
                if (value != this.match)
                {
                    this.match = value;
                    this.OnPropChange("IsMatch");
                }
            }
        }

        public bool IsLeaf
        {
            get
            {
                return this.children.Count == 0;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
