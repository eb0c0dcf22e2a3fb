/*
 * Models one node of a tree of Revit objects: a title, a Revit element id, optional catalog codes
 * and child nodes of the same type, plus visibility and expansion state for the view. Filtering
 * and expansion recurse down through Childs, and each node sets its own IsVisible or IsExpanded
 * from its own test and its children's results. The four commands share one sequence. Each stops
 * with a message when iApp.OpenedDocID is null and stops silently unless the main window is a
 * MainWindow. It then suspends that window, fetches its Settings4DKTDM object by type name, points
 * it at this node's RvtObjId and passes it to a MainWindow method.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using log4net;
using CommunityToolkit.Mvvm.Input;
using Autodesk.Revit.DB;

using TCADCATCOM.PL.Models;

using static RENTERIX.iApp;
using TCADCATCOM.RootAPILib;

using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace RENTERIX.PL.Models
{
    public class SelectedTreeViewItemM : BaseM, ISelectedTreeViewItemM
    {
     /// <summary>
     /// Plain auto-properties: unlike the members below, assigning them does not go through
     /// SetProperty.
     /// </summary>
     public string Type_Uid { get; set; }

     public string Inst_UId { get; set; }
     public string Inst_Category_Name { get; set; }
     public string Type_FamilyName { get; set; }
     public string Type_Name { get; set; }

        private string _title;
        private long _rvtObjId;
        private bool _isExpanded;
        private bool _isRvtObj;
        /// <summary>
        /// Catalog codes attached to the node. FilterTreeViewItem treats null and empty alike, but
        /// only null makes IsMutchSearchCriteria return without updating IsMatchSearchCriteria.
        /// </summary>
        private ObservableCollection<CatalogIdM> _catalogIds;
        private bool _isMatchSearchCriteria;

        private ObservableCollection< SelectedTreeViewItemM> _childs;
        public SelectedTreeViewItemM()
        {
            // Commands are built once here, so they exist before any binding reads them.
            _initCommands();
        }

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public long RvtObjId { get => _rvtObjId; set => SetProperty(ref _rvtObjId, value); }

        public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }

        public bool IsRvtObj { get => _isRvtObj; set => SetProperty(ref _isRvtObj, value); }

        public ObservableCollection<CatalogIdM> CatalogIds { get => _catalogIds; set => SetProperty(ref _catalogIds, value); }

        public bool IsMatchSearchCriteria { get => _isMatchSearchCriteria; set => SetProperty(ref _isMatchSearchCriteria, value); }

        #region //Expand\Collapse sub items  

        /// <summary>
        /// To expand all TreeViewItems 
        /// </summary>
        public void DoExpandAll(bool isExpand)
        {
            // Sets this node first and then recurses, so the whole subtree ends in the same state;
            // a null Childs ends the recursion.
            IsExpanded = isExpand;

            if (Childs != null)
            {
                foreach (SelectedTreeViewItemM childItem in Childs)
                {
                    childItem.DoExpandAll(isExpand);
                }
            }
        }
        private void ExpandAll()
        {
            this.IsExpanded = true;
            if (this.Childs == null)
            {
                return;
            }

            foreach (SelectedTreeViewItemM childM in this.Childs)
            {
                childM.ExpandAll();
            }
        }


        #endregion //Expand\Collapse sub items

        private void SetDefault()
        {
            this.IsExpanded = false;
            this.IsVisible = true;
        }


        public void ClearFilterTreeViewItem()
        {
            // Hides the whole subtree, children before their parent; a later FilterTreeViewItem
            // call makes the matching branches visible again.
            if (Childs != null)
                foreach (SelectedTreeViewItemM selectedChild in Childs)
                {
                    selectedChild.ClearFilterTreeViewItem();
                    selectedChild.IsVisible = false;

                }
            this.IsVisible = false;
        }

        /// <summary>
        /// Returns whether this node or a descendant matches searchText and sets IsVisible to that
        /// result. Once the node itself matches, its children are not visited, so their IsVisible
        /// keeps whatever value it had.
        /// </summary>
        public bool FilterTreeViewItem(string searchText)
        {
            // A node without catalog codes has its own text tested after the loop.
            bool matches = false;
            if (CatalogIds != null)
                foreach (CatalogIdM catalogIdM in CatalogIds)
                {
                    // The loop variable is not read: each pass runs the test on Title and every
                    // code, so when the list has entries the first pass already settles matches.
                    if (IsMutchSearchCriteria((searchText)))
                    {
                        matches = true;
                        break;
                    }
                }
            // Covers the null and empty cases, which the loop above never enters.
            if (CatalogIds == null || CatalogIds.Count == 0)
                matches = IsMutchSearchCriteria((searchText));

            // Children are searched only when the node itself did not match. No child breaks the
            // loop, so each child gets its own IsVisible set. Example: a node titled "Walls"
            // searched for "Door" stays visible if any child matches "Door".
            if (Childs != null & matches == false)
                foreach (SelectedTreeViewItemM childItem in Childs)
                {
                    if (childItem.FilterTreeViewItem(searchText))
                    {
                        matches = true;
                    }
                }

            this.IsVisible = matches;


            return matches;
        }

        private bool IsMutchSearchCriteria(string searchCriteria)
        {
            // Ordinal, case-sensitive substring test on Title, then on each catalog code until one
            // contains the text. Example: "12" matches code "A-120", but "wall" does not match
            // title "Wall".
            bool searchFound = Title.Contains(searchCriteria);
            if (CatalogIds != null)
                foreach (CatalogIdM searchCatalogId in CatalogIds)
                {
                    if (searchCatalogId.Id.Contains(searchCriteria))
                    {
                        searchFound = true;
                        break;
                    }
                }
            // With no code list the result is returned without touching IsMatchSearchCriteria,
            // which then keeps its previous value.
            if (CatalogIds == null) return searchFound;

            IsMatchSearchCriteria = searchFound;
            return searchFound;
        }

        #region /////////// CHILDS           

        public ObservableCollection<SelectedTreeViewItemM> Childs
        {
            get => _childs;
            set => SetProperty(ref _childs, value);
        }
        private bool _isInstance;
        public bool IsInstance { get => _isInstance; set => SetProperty(ref _isInstance, value); }
        private bool _isType;
        public bool IsType { get => _isType; set => SetProperty(ref _isType, value); }
        /// <summary>
        /// Visible by default, so a freshly built tree shows all nodes before any filter runs.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }

        #endregion

        #region /////////// COMMANDS

        public RelayCommand ShowSelectedOnRevitCmd { get; private set; }

        public RelayCommand CalculateRvtTypeItemCmd { get; private set; }

        public RelayCommand CalculateRvtInstanceItemCmd { get; private set; }         

        public RelayCommand ShowSelectedTypeOnRevitCmd { get; private set; }        


        /// <summary>
        /// Each command pairs an action with a CanExecute method; every CanExecute here returns
        /// true, so the commands are always enabled.
        /// </summary>
        private void _initCommands()
        {
            CalculateRvtTypeItemCmd  = new RelayCommand(this.OnCalculateRvtTypeItem , this.CanCalculateRvtTypeItem);
            CalculateRvtInstanceItemCmd = new RelayCommand(this.OnCalculateRvtInstanceItem, this.CanCalculateRvtInstanceItem);

            ShowSelectedOnRevitCmd = new RelayCommand(this.OnShowSelectedOnRevit, this.CanShowSelectedOnRevit);
            ShowSelectedTypeOnRevitCmd = new RelayCommand(this.OnShowSelectedTypeOnRevit, this.CanShowSelectedTypeOnRevit);
        }

        //////////////////////////  CalculateRvtTypeItemCmd
        private void OnCalculateRvtTypeItem()
        {
            // Without an open model the user gets a localized title and message, and nothing else
            // happens.
            if (iApp.OpenedDocID == null)
            {
                MessageBox.Show(RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseTitle"),
                                           RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseMessage"),
                                           MessageBoxButton.OK, MessageBoxImage.Information); 
                return;
            }
            // These checks come before BeginSuspend, so an early return leaves the window not
            // suspended.
            if (Application.Current.MainWindow == null)
                return;

            if ((Application.Current.MainWindow as MainWindow) == null)
                return;

            (Application.Current.MainWindow as MainWindow).BeginSuspend();

            // Fetches the main window's settings object for Settings4DKTDM, keyed by the type's
            // name; the cast requires the returned object to be of that type.
            PL.Models.Settings4DKTDM dKTDSettingsM = (PL.Models.Settings4DKTDM)
                RENTERIX.BLL.UTILs.WindowDataContextSettingsInit.GetWindowSettings
                (   (Application.Current.MainWindow as MainWindow).Root,
                    (Application.Current.MainWindow as MainWindow),
                    typeof(PL.Models.Settings4DKTDM).Name);

            Settings4RvtInDKTD rvtInDKTD = new Settings4RvtInDKTD(this.RvtObjId);

            // When the first child's title equals NotMarkedItemTitle, the new entry is appended to
            // Items. Otherwise it becomes the single RvtInDKTD target and Items is emptied. A null
            // or empty Childs takes the second branch.
            if(this.Childs!=null && this.Childs.Count>0 && this.Childs[0].Title== NotMarkedItemTitle)
                dKTDSettingsM.Items.Add(rvtInDKTD);
            else
            {
                dKTDSettingsM.RvtInDKTD = rvtInDKTD;
                dKTDSettingsM.Items.Clear();
            }

            (Application.Current.MainWindow as MainWindow)._dKTDdataGridRefInvestCostInit(dKTDSettingsM);
            (Application.Current.MainWindow as MainWindow).Close();
        }

        private bool CanCalculateRvtTypeItem()
        {
            return true;
        }
        /////////////////////////////  CalculateRvtInstanceItemCmd

        private void OnCalculateRvtInstanceItem()
        {
            // Same guard sequence as the type command. Every early return happens before
            // BeginSuspend, and the path after it reaches EndSuspend with no return in between.
            if (iApp.OpenedDocID == null)
            {
                MessageBox.Show(RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseTitle"),
                                           RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseMessage"),
                                           MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (Application.Current.MainWindow == null)
                return;

            if (!(Application.Current.MainWindow is MainWindow))
                return;

            (Application.Current.MainWindow as MainWindow).BeginSuspend();

            PL.Models.Settings4DKTDM dKTDSettingsM = (PL.Models.Settings4DKTDM)
               RENTERIX.BLL.UTILs.WindowDataContextSettingsInit.GetWindowSettings
               ((Application.Current.MainWindow as MainWindow).Root,
                   (Application.Current.MainWindow as MainWindow),
                   typeof(PL.Models.Settings4DKTDM).Name);

            Settings4RvtInDKTD rvtInDKTD = new Settings4RvtInDKTD(this.RvtObjId);

            // Replaces the target with this node's element and empties Items, so entries added
            // earlier are dropped.
            dKTDSettingsM.RvtInDKTD = rvtInDKTD;
            dKTDSettingsM.Items.Clear();
         

            // Looked up once here, while the earlier lines cast the window again on each use.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;


            // If _1StroykaCWindow exists and is open, the settings go to its grid and its tab is
            // flagged as selected. Otherwise the main window's own grid is filled.
            if (mainWindow._1StroykaCWindow != null && mainWindow._1StroykaCWindow.IsOpen)
            {
                mainWindow._1StroykaCWindow._dKTDdataGridDtuStroikaInit(dKTDSettingsM);
                mainWindow._isAC1StroykaCWindowTabItemSelected = true;
            }
            else
            {
                mainWindow._dKTDdataGridRefInvestCostInit(dKTDSettingsM);                
            }
            // In the AllRPFs and RPFReference modes, _RefInvestCostsWindow is brought forward, but
            // only when it exists and is not already active.
            if ((mainWindow.Settings.RPFType == RPFType.AllRPFs) ||
                                   (mainWindow.Settings.RPFType == RPFType.RPFReference))
            {
                if (mainWindow._RefInvestCostsWindow != null && !mainWindow._RefInvestCostsWindow.IsActive)
                    mainWindow._RefInvestCostsWindow.Activate();
            }

            mainWindow.EndSuspend();
        }
        private bool CanCalculateRvtInstanceItem()
        {
            return true;
        }

        ///////////ShowSelectedOnRevitCmd

        private void OnShowSelectedOnRevit()
        {
            if (iApp.OpenedDocID == null)
            {
                MessageBox.Show(RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseTitle"),
                                           RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseMessage"),
                                           MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (Application.Current.MainWindow == null)
                return;

            if (!(Application.Current.MainWindow is MainWindow))
                return;

            (Application.Current.MainWindow as MainWindow).BeginSuspend();


            PL.Models.Settings4DKTDM dKTDSettingsM = (PL.Models.Settings4DKTDM)
                RENTERIX.BLL.UTILs.WindowDataContextSettingsInit.GetWindowSettings
                ((Application.Current.MainWindow as MainWindow).Root,
                    (Application.Current.MainWindow as MainWindow),
                    typeof(PL.Models.Settings4DKTDM).Name);

            Settings4RvtInDKTD rvtInDKTD = new Settings4RvtInDKTD(this.RvtObjId);

            dKTDSettingsM.RvtInDKTD = rvtInDKTD;
            dKTDSettingsM.Items.Clear();

            // RootTypeId is set before the call, so it already holds this node's id when
            // AoosrwEkselFile runs.
            RootTypeId = this.RvtObjId;

            (Application.Current.MainWindow as MainWindow).AoosrwEkselFile(dKTDSettingsM);
            (Application.Current.MainWindow as MainWindow).EndSuspend();
        }


        private bool CanShowSelectedOnRevit() { return true; }

        ///////////ShowSelectedTypeOnRevitCmd

        private void OnShowSelectedTypeOnRevit()
        {
            // Follows OnShowSelectedOnRevit step by step, with the same guards and the same
            // suspend and resume pairing.
            if (iApp.OpenedDocID == null)
            {
                MessageBox.Show(RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseTitle"),
                                           RENTERIX.Res.TCDL.LocProvider.ProvideLocText("OpeningModelPleaseMessage"),
                                           MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (Application.Current.MainWindow == null)
                return;

            if (!(Application.Current.MainWindow is MainWindow))
                return;

            (Application.Current.MainWindow as MainWindow).BeginSuspend();

            PL.Models.Settings4DKTDM dKTDSettingsM = (PL.Models.Settings4DKTDM)
                RENTERIX.BLL.UTILs.WindowDataContextSettingsInit.GetWindowSettings
                ((Application.Current.MainWindow as MainWindow).Root,
                    (Application.Current.MainWindow as MainWindow),
                    typeof(PL.Models.Settings4DKTDM).Name);

            Settings4RvtInDKTD rvtInDKTD = new Settings4RvtInDKTD(this.RvtObjId);

            dKTDSettingsM.RvtInDKTD = rvtInDKTD;
            dKTDSettingsM.Items.Clear();

            // As in the previous command, RootTypeId is assigned first; the call differs only in
            // using AoosrwEkselFileType.
            RootTypeId = this.RvtObjId;

            (Application.Current.MainWindow as MainWindow).AoosrwEkselFileType(dKTDSettingsM);
            (Application.Current.MainWindow as MainWindow).EndSuspend();
        }
        private bool CanShowSelectedTypeOnRevit()
        {
            return true;
        }

        #endregion ///////////////COMMANDS

    }
}
