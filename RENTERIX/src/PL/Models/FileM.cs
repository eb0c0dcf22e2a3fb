/*
 * FileM is a bindable file item for a tree. Each property setter raises a change notification, and
 * the item exposes a context menu bound to three relay commands. Two of the commands take an
 * RvtSelectedElmntM, drop the elements already marked as added, and put each remaining element
 * into a catalog setup chosen by category. The third command rebuilds the active view's catalog
 * filter from all elements, restores the checked flags, refills the view's data source and then
 * switches the filter index to 1. Clone copies the display state and gives the copy its own
 * commands and menu.
 */
using CommunityToolkit.Mvvm.Input;
using GearSet.AppDeps.DL.Infrastructure;
using iExt;
using NPOI.Util.Collections;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TCADCATCOM;
using TCADCATCOM.DL.Models;
using TCADCATCOM.PL.Models;
using TCADCATCOM.UI.WPF.Converters;
using RENTERIX.CONN;
using RENTERIX.DL;
using RENTERIX.PL.Models.Base;
using RENTERIX.PL.Models.Base.CalcSettings;
using RENTERIX.UI.WPF.DL;
namespace RENTERIX.PL.Models
{
    public partial class FileM : BaseM, IDataItemM, ICloneable
    {


        /// <summary>
        /// The setter has no equality check, so assigning the same value still raises
        /// PropertyChanged.
        /// </summary>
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


        private bool _isNote;
        public bool IsNote { get => _isNote; set { _isNote = value; OnPropertyChanged(); } }

        /// <summary>
        /// The property has no setter, and replacing the field through initContextMenu raises no
        /// change notification, so a binding sees whichever list is in place when it first reads
        /// the property.
        /// </summary>
        private ObservableCollection<MenuItemM> _contextMenuItems;
        public ObservableCollection<MenuItemM> ContextMenuItems { get => _contextMenuItems; }

        /// <summary>
        /// Order matters: InitCmds runs before initContextMenu, so every MenuItemM captures its
        /// Command.
        /// </summary>
        public FileM() { InitCmds(); initContextMenu(); }

        #region CONTEXT MENU SECTION
        private void initContextMenu()
        {
            _contextMenuItems = _createContextMenuFileItems();
        }

        /// <summary>
        /// Builds five entries: three command items, each with an icon looked up by its key,
        /// followed by two disabled separators. A new collection is returned on every call, so
        /// every FileM gets its own menu.
        /// </summary>
        private ObservableCollection<MenuItemM> _createContextMenuFileItems()
        {
            return
                [
                new MenuItemM(){ IsCheckable=false, Header="Добавить каталог объекта", Command= AddCatalogInstanceDataCmd,
                    IconPainterProps=new VectorPainterPropsM(VisualsProvider.GetContextMenuIconProp("AddCatalogInstanceData"))},

                new MenuItemM(){ IsCheckable=false, Header="Добавить каталог типа", Command=AddCatalogTypeDataCmd,
                    IconPainterProps=new VectorPainterPropsM(VisualsProvider.GetContextMenuIconProp("AddCatalogTypeData")) },

                   new MenuItemM(){ IsCheckable=false, Header="Показать все элементы", Command=ShowElementsCmd,
                        IconPainterProps=new VectorPainterPropsM(VisualsProvider.GetContextMenuIconProp("ShowAllElements")) }
                        ,
                   new MenuItemM(){
                        ItemType = EMenuItemTypeM.Separator,
                        IsEnabled = false },

                   new MenuItemM(){
                        ItemType = EMenuItemTypeM.Separator,
                        IsEnabled = false,
                   },

                          ];
        }

        /// <summary>
        /// The same string is used both to fetch the canvas and as path geometry, so pathData must
        /// be valid path-markup syntax or Geometry.Parse throws. It assumes the canvas's first
        /// child is a Path.
        /// </summary>
        private Image ConvertPathToImage(string pathData, Brush brush)
        {
            object canvas = new cProp(VisualsProvider.GetPathCanvas(pathData), pathData).Canvas;
            Brush res_brush = Application.Current.Resources["Panel_SelectedBackgroundBrush"] as Brush;
            ((canvas as cCanvas).Children[0] as System.Windows.Shapes.Path).Data = Geometry.Parse(pathData);
            ((canvas as cCanvas).Children[0] as System.Windows.Shapes.Path).Stroke = brush;
            // The image gets its source from a binding whose converter turns the canvas into the
            // displayed drawing, so later changes made to the canvas's path go through the same
            // converter.
            Image image = new Image();
            image.SetBinding(Image.SourceProperty, new Binding { Converter = new cVectorImageDrawingConverter(), Source = canvas });
            return image;
        }

        #endregion

        #region COMMANDS
        public RelayCommand<object> AddCatalogInstanceDataCmd { get; private set; }
        public RelayCommand<object> AddCatalogTypeDataCmd { get; private set; }
        public RelayCommand ShowElementsCmd { get; private set; }
        #endregion
        #region COMMANDS HANDLERS
        private void InitCmds()
        {
            // None of the can-execute delegates look at the parameter, and all three return true,
            // so the menu entries stay enabled. Checking the input is left to the handlers through
            // readAndcheckInputCondition.
            AddCatalogInstanceDataCmd = new RelayCommand<object>(param => OnAddCatalogInstanceData(param), param => CanAddCatalogInstanceData());
            AddCatalogTypeDataCmd = new RelayCommand<object>(param => OnAddCatalogTypeData(param), param => CanAddCatalogTypeData());
            ShowElementsCmd = new RelayCommand(() => OnShowElements(), () => CanShowElements());
        }

        private bool CanAddCatalogInstanceData() => true;
        /// <summary>
        /// Does nothing when the parameter is not an RvtSelectedElmntM or has no elements. An
        /// element is skipped when its AddedCatalogInstanceStates reports IsContains.
        /// </summary>
        private void OnAddCatalogInstanceData(object param)
        {
            if (readAndcheckInputCondition(param) == null)
                return;
            string catalogName = "__Все основные элементы";
            RvtSelectedElmntM rvt_selected_elmnt = param as RvtSelectedElmntM;

            //Проверка на уже существующие элементы в каталоге
            var filtered_elements = rvt_selected_elmnt.Elements.Where(x =>!x.AddedCatalogInstanceStates.IsContains);
            // catalog_setup persists across loop iterations as the current catalog. Example: the
            // selected element is a Wall and the elements are [Wall A, Door B, Door C]. Wall A
            // goes into the matched Walls setup if no entry is named Wall A. Door B calls
            // GetCatalogSetup("Doors"). Door C then matches that Doors setup and is added only if
            // no entry is already named Door C. With no setups at all, the first element goes
            // straight to GetCatalogSetup.
            cCatalogSetup? catalog_setup = null;

            //Если существуют каталоги, то сравниваем их по названию и категории.
            //Потому что если у нескольких элментов похожих категория, то они лежат в 1 каталоге перечисленны.
            if (_dataProvider.CalculatorSettings.CatalogSetups.Count != 0)
            {
                // The catalog is matched on the category of the globally selected element, not of
                // each element in param. Elements of other categories get their own catalog below.
                catalog_setup = _dataProvider.CalculatorSettings.CatalogSetups
                        .FirstOrDefault(x => x.Category == _dataProvider.DataContext.RevitData.SelectedRvtElmntM.Category.Text);
            }

            foreach (RvtElmntM element in filtered_elements)
            {
                if (catalog_setup != null && catalog_setup.Category == element.Category.Text)
                {
                    // Only Name is compared, so among elements of one category with equal names,
                    // only the first reaches _addInstance through this branch.
                    if (!catalog_setup.CatalogElements.Any(x =>
                    {
                        return (x.Name == element.Name);
                    }))
                    {
                        _addInstance(catalog_setup, element);
                    }
                }
                else
                {
                    // With no catalog of the element's category, GetCatalogSetup gets one for it.
                    // It is then reused for the next elements of that category, which go through the
                    // name check above.
                    catalog_setup = _dataProvider.GetCatalogSetup(element.Category.Text);
                    _addInstance(catalog_setup, element);
                }
            }
            
        }
        private bool CanAddCatalogTypeData() => true;
        /// <summary>
        /// Follows the same catalog selection as OnAddCatalogInstanceData, but adds through
        /// _addType and filters on the type states instead of the instance state.
        /// </summary>
        private void OnAddCatalogTypeData(object param)
        {
            if (readAndcheckInputCondition(param) == null)
                return;
            RvtSelectedElmntM rvt_selected_elmnt = param as RvtSelectedElmntM;
            // An element is skipped if any of its AddedCatalogTypesStates has IsContains. An
            // element with an empty state list is kept.
            var filtered_elements = rvt_selected_elmnt.Elements.Where(x => !x.AddedCatalogTypesStates.Any(z => z.IsContains));
            cCatalogSetup? catalog_setup = null;
            if (_dataProvider.CalculatorSettings.CatalogSetups.Count != 0)
            {
                catalog_setup = _dataProvider.CalculatorSettings.CatalogSetups
                    .FirstOrDefault(x => x.Category == _dataProvider.DataContext.RevitData.SelectedRvtElmntM.Category.Text);
            }
            foreach (RvtElmntM element in filtered_elements)
            {
                if (catalog_setup != null && catalog_setup.Category == element.Category.Text)
                {
                    if (!catalog_setup.CatalogElements.Any(x =>
                    {
                        return x.Name == element.Name;
                    }))
                    {
                        _addType(catalog_setup, element);
                    }
                }
                else
                {
                    catalog_setup = _dataProvider.GetCatalogSetup(element.Category.Text);
                    _addType(catalog_setup, element);

                }
            }
        }

        private void OnShowElements()
        {
            // The filter settings are taken at the current SelectedFilterSettingIndex, which is
            // read before the end of this method sets it to 1.
            var catalog_filter_setting =
                _dataProvider.DataContext.ActiveView.ViewFilterSettingsM[_dataProvider.DataContext.ActiveView.SelectedFilterSettingIndex].CatalogFilterSettings;
            // All four pieces of derived state are reset before the rebuild, so names and ids from
            // an earlier run are not carried over.
            catalog_filter_setting.CheckFlagNames.Clear();
            catalog_filter_setting.FilteredElements.Clear();
            catalog_filter_setting.SortedElementsIds.Clear();
            catalog_filter_setting.AllChecked = null;
            // For each entry of AllElementsM, the flag names are collected from its value and its
            // key is appended, so SortedElementsIds follows the enumeration order of AllElementsM.
            foreach (var item in _dataProvider.DataContext.RevitData.AllElementsM)
            {
                _dataProvider.AddNamesForCheckFlags(catalog_filter_setting.CheckFlagNames, item.Value);
                catalog_filter_setting.SortedElementsIds.Add(item.Key);
            }

            // Restores checks that were made earlier. Each flag name's "Group:Flag" key is
            // compared with the first two colon-separated parts of each checked flag's Flag
            // string, and entries whose Checked is null are skipped. Example: a Flag of
            // "Walls:Basic:x" is compared as "Walls:Basic" and matches GroupName "Walls" with
            // FlagName "Basic".
            foreach (var catalogFilterSettingsCheckFlagName in catalog_filter_setting.CheckFlagNames)
            {
                // The CheckedFlags are walked in reverse, so when several match, later entries are
                // added to CheckedNames first. The copy takes GroupName and FlagName from the
                // checked flag, not from the flag name.
                foreach (var catalogFilterSettingsCheckedFlag in catalog_filter_setting.CheckedFlags.AsEnumerable().Reverse())
                {
                    string name = $"{catalogFilterSettingsCheckFlagName.GroupName}:{catalogFilterSettingsCheckFlagName.FlagName}";
                    if (catalogFilterSettingsCheckedFlag.Checked == null)
                        continue;
                    string[] s = catalogFilterSettingsCheckedFlag.Flag.Split(':');
                    if (name == $"{s[0]}:{s[1]}")
                    {
                        catalogFilterSettingsCheckFlagName.CatalogFilterSettings.CheckedNames.Add(
                        new cNameMCheckedM()
                        { GroupName = catalogFilterSettingsCheckedFlag.GroupName, FlagName = catalogFilterSettingsCheckedFlag.FlagName, Checked = catalogFilterSettingsCheckedFlag.Checked });
                    }
                }
            }
            ((IList<object>)_dataProvider.DataContext.ActiveView.DataSource).Clear();
            // The data source is cleared and then filled with the instances first and the naming
            // entries after them, so its contents follow that order.
            _addAllInstancesToActiveView(((IList<object>)_dataProvider.DataContext.ActiveView.DataSource));
            _addAllNamingToActiveView(((IList<object>)_dataProvider.DataContext.ActiveView.DataSource));
            _dataProvider.DataContext.ActiveView.SelectedFilterSettingIndex = 1;
        }
        private bool CanShowElements() => true;
        #endregion
        /// <summary>
        /// Only the display properties are copied. The clone gets its own commands, which its
        /// constructor creates, and its own menu list.
        /// </summary>
        public object Clone()
        {
            FileM file = new FileM();
            file.ItemId = ItemId;
            file.Description = Description;
            file.IconClosed = IconClosed;
            file.IconOpened = IconOpened;
            file.SubIconKind = SubIconKind;
            file.IsSubIconVisible = IsSubIconVisible;
            file.IsNote = IsNote;
            // The constructor has already built a menu. This call replaces it with another fresh
            // list that is bound to the clone's commands.
            file.initContextMenu();
            return file;
        }

        /// <summary>
        /// Returns the parameter as an RvtSelectedElmntM, or null in two cases. A parameter of the
        /// wrong type or a null one is reported through FormExceptionHandler with the
        /// ArgumentNullException message and this class's name. An empty Elements list returns null
        /// without any report. Callers only test the result for null.
        /// </summary>
        private object readAndcheckInputCondition(object param)
        {
            var rvt_selected_elmnt = param as RvtSelectedElmntM;
            if (rvt_selected_elmnt==null)
            {
                FormExceptionHandler.HandleFormException(
                    IGetExceptionData.TryGetMsg(typeof(ArgumentNullException).ToString()), this.GetType().Name);
                return null;
            }
            if (!rvt_selected_elmnt.Elements.Any())
                {
                    return null;
            
                }
            return rvt_selected_elmnt;
        }
    }
}
