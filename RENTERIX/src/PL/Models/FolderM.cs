/*
 * FolderM is the folder counterpart of FileM in the tree. It has the same display properties, and
 * each setter raises PropertyChanged. Its context menu is an empty list, and it has a single
 * TestCmd. Clone copies the display state and gives the copy a menu of its own.
 */
using CommunityToolkit.Mvvm.Input;
using GearSet.AppDeps.DL.Infrastructure;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using TCADCATCOM.DL.Models;
using TCADCATCOM.DL.Services;
using TCADCATCOM.PL.Models;
using TCADCATCOM.UI.WPF.Converters;
using TCADCATCOM.UI.WPF.DataTemplates;
using RENTERIX.CONN;
using RENTERIX.DL;
using RENTERIX.UI.WPF;
using RENTERIX.UI.WPF.DL;
namespace RENTERIX.PL.Models
{
    public class FolderM : BaseM, IDataItemM, ICloneable
    {

        private string _itemId;
        public string ItemId
        {
            get => _itemId;
            set
            {
                _itemId = value;
                OnPropertyChanged();
            }
        }


        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged();
            }
        }
        private AppIcon _iconClosed;
        public AppIcon IconClosed
        {
            get { return _iconClosed; }
            set { _iconClosed = value; OnPropertyChanged(); }
        }

        private AppIcon _iconOpened;
        public AppIcon IconOpened
        {
            get { return _iconOpened; }
            set { _iconOpened = value; OnPropertyChanged(); }
        }


        private string _subIconKind;
        public string SubIconKind { get => _subIconKind; set { _subIconKind = value; OnPropertyChanged(); } }


        private bool _isSubIconVisible;
        public bool IsSubIconVisible { get => _isSubIconVisible; set { _isSubIconVisible = value; OnPropertyChanged(); } }


        private ObservableCollection<MenuItemM> _contextMenuItems;
        public ObservableCollection<MenuItemM> ContextMenuItems { get => _contextMenuItems; }
        public bool IsNote { get => _isNote; set { _isNote = value; OnPropertyChanged(); } }

        private bool _isNote;

        /// <summary>
        /// The menu is built before the commands. This works only because the menu has no entries
        /// that capture a command, and an entry bound to TestCmd here would capture null.
        /// </summary>
        public FolderM()
        {
            InitContextMenu();
            InitCmds();
        }


        private void InitContextMenu()
        {
            _contextMenuItems = CreateContextMenuFolderItems();
        }

        /// <summary>
        /// Returns a new, empty collection on every call, so instances never share a menu list.
        /// </summary>
        private ObservableCollection<MenuItemM> CreateContextMenuFolderItems()
        {
            return
                [
                ];
        }

        #region COMMANDS
        public RelayCommand TestCmd { get; private set; }
        #endregion
        #region COMMANDS HANDLERS
        private void InitCmds()
        {
            TestCmd = new RelayCommand(() => Test(), () => CanTest());
        }

        private void Test() {             }
        private bool CanTest() { return true; }
        #endregion
        /// <summary>
        /// Copies the display properties only. The clone's constructor creates its own TestCmd, and
        /// InitContextMenu then replaces the menu that the constructor built with another empty
        /// list.
        /// </summary>
        public object Clone()
        {
            FolderM folder = new FolderM();
            folder.ItemId = ItemId;
            folder.Description = Description;
            folder.IconClosed = IconClosed;
            folder.IconOpened = IconOpened;
            folder.SubIconKind = SubIconKind;
            folder.IsSubIconVisible = IsSubIconVisible;
            folder.IsNote = IsNote;
            folder.InitContextMenu();
            return folder;
        }
    }
}
