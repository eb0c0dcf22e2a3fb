/*
 * View model for one node of the AutoArea tree, holding its name, node type, image and a child
 * list that is created when first needed. AddSubItem, IsSubItemExist and RemoveSubItem all match
 * children by exact, case-sensitive name, so AddSubItem never gives a node two children with the
 * same name.
 */
using AutoAreaMTUI.Model;
using ShareAppData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;

namespace AutoAreaMTUI.ViewModel
{
    public class AATreeItemVM : ViewModelBase
    {
        private string _name;
        private AAreaNodeType _nodeType;
        private ObservableCollection<AATreeItemVM> _subItems;
        private BitmapImage _imagePath;
        private DelegateCommand<string> _treeNodeMouseEnterCommand;

        /// <summary>
        /// Static, so one selection is shared by every tree item.
        /// </summary>
        private static AATreeItemVM _selectedTreeItem;
        /// <summary>
        /// Pack URI template; {0} takes a file name under the assembly's Images folder.
        /// </summary>
        private const string UriFormat = "pack://application:,,,/AutoAreaMTUI;component/Images/{0}";

        public static AATreeItemVM SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set { _selectedTreeItem = value; }
        }

        public ObservableCollection<AATreeItemVM> SubItems
        {
            get { return _subItems; }
            set { _subItems = value; }
        }
        public AAreaNodeType NodeType { get { return _nodeType; } set { _nodeType = value; } }
        public BitmapImage ImagePath { get { return _imagePath; } set { _imagePath = value; } }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public AATreeItemVM(string name, AAreaNodeType nodeType)
        {
            Name = name;
            NodeType = nodeType;
            SetNodeImage(nodeType);            
        }

        public DelegateCommand<string> TreeNodeMouseEnterCommand
        {
            get
            {
                // Created once on first access; the string parameter is ignored.
                if (_treeNodeMouseEnterCommand == null)
                {
                    _treeNodeMouseEnterCommand = new DelegateCommand<string>(
                        (treeNodeName) => TreeNodeMouseEnterExecute(),
                        (treeNodeName) => CanTreeNodeMouseEnterExecute());
                }

                return _treeNodeMouseEnterCommand;
            }
        }
        private void TreeNodeMouseEnterExecute()
        {

        }
        private bool CanTreeNodeMouseEnterExecute()
        {
            return true;
        }
        private void SetNodeImage(AAreaNodeType type)
        {
            
        }
        /// <summary>
        /// False when no child list exists yet; a child with a null Name would throw here.
        /// </summary>
        public bool IsSubItemExist(string name)
        {
            if (SubItems == null) return false;
            if (SubItems.Where(x => x.Name.Equals(name)).Any()) return true;
            return false;
        }
        /// <summary>
        /// Creates the list on the first add. A duplicate name is dropped silently and the existing
        /// child is kept.
        /// </summary>
        public void AddSubItem(AATreeItemVM item)
        {
            if (SubItems == null) SubItems = new ObservableCollection<AATreeItemVM>();
            if (!IsSubItemExist(item.Name)) SubItems.Add(item);
        }
        /// <summary>
        /// Removes only the first child with that name; returns false when there are no children or
        /// no match.
        /// </summary>
        public bool RemoveSubItem(string name)
        {
            if (SubItems == null) return false;
            var match = SubItems.Where(x => x.Name.Equals(name)).FirstOrDefault();
            if (match == null) return false;
            SubItems.Remove(match);
            return true;
        }
    }
}
