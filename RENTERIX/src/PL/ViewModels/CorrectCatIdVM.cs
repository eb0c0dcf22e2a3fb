using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Autodesk.Revit.UI;

using CommunityToolkit.Mvvm.Input;

using TCADCATCOM.DL.Models;

using RENTERIX.PL.Models;
using RENTERIX.PL.Views;
using RENTERIX.RVT;
using RENTERIX.Services;

using WinForms = System.Windows.Forms;

namespace RENTERIX.PL.ViewModels
{
/// <summary>
/// Представляет модель представления для корректировки идентификационных данных категорий.
/// </summary>
public class CorrectCatIdVM : BaseVM
{
  private string searchValue;
  private List<NotDeclaredCatItem> notDeclaredCatItems;
  private List<NotDeclaredCatItem> allNotDeclaredCatItems;
  private string correctingCatId;
  private ObservableCollection<TreeItemM> treeItemM;
  private bool isEnabeCmbBox;
  private TreeItemM selectedTreeItem;

  /// <summary>
  /// Возвращает или задает значение идентификатора категории, используемое для поиска.
  /// </summary>
  public string SearchValue
  {
    get => this.searchValue;
    set
    {
      if (value == this.searchValue)
        return;

      this.searchValue = value;
      this.OnPropertyChanged(nameof(this.SearchValue));
      this.onSearchValue();
    }
  }

  private void onSearchValue()
  {
    string catId = this.CorrectingCatId;
    // This resolves the parameter name on every keystroke. It depends on CorrectingCatId having a
    // correction map entry.
    string paraName = SharedParamsProvider.ParamName(GlobalVarsProvider.GetCatCorrectionMap(catId).OldShPrmGuid());
    if (string.IsNullOrEmpty(this.SearchValue))
    {
      // An empty search restores the full list kept in allNotDeclaredCatItems.
      this.notDeclaredCatItems = this.allNotDeclaredCatItems;
      this.OnPropertyChanged(nameof(this.NotDeclaredCatItems));
      for(int i = 0; i < this.TreeItemMColl.Count; i++)
      {
        TreeItemM ti = this.TreeItemMColl[i];
        // An empty search expands the non-category nodes, and a filtered search expands only the
        // category nodes.
        ti.IsExpanded = !ti.IsRevitCategory;
      }
    }
    else
    {
      // The full list is filtered, so it stays whole for later searches. An item is kept when the
      // search parses as a number equal to DoubleParVal, or when the text field chosen by the
      // parameter name contains the search.
      this.notDeclaredCatItems = this.allNotDeclaredCatItems.Where(ndci =>
             double.TryParse(this.SearchValue, out double origDoublePar)
          && ndci.DoubleParVal == origDoublePar
        || (string.IsNullOrEmpty(paraName)
          ? ndci.ElementIdStr.Contains(this.SearchValue)
            || ndci.PrevStageCatId.Contains(this.SearchValue)
          : !paraName.Equals(ModelParamsProvider.PRM_NAME_FAT)
            && !paraName.Equals(ModelParamsProvider.PRM_NAME_ITEM_READY_2_UPLOAD)
          ? ndci.TextualParVal.Contains(this.SearchValue)
          : ndci.Ordinal.Contains(this.SearchValue))
      ).ToList();
      this.OnPropertyChanged(nameof(this.NotDeclaredCatItems));
      for(int i = 0; i < this.TreeItemMColl.Count; i++)
      {
        TreeItemM ti = this.TreeItemMColl[i];
        ti.IsExpanded = ti.IsRevitCategory;
      }
    }
  }

  /// <summary>
  /// Возвращает или задает коллекцию предметов категорий, для которых не объявлены категории.
  /// </summary>
  public List<NotDeclaredCatItem> NotDeclaredCatItems
  {
    get => this.notDeclaredCatItems;
    set
    {
      if (value == this.notDeclaredCatItems)
        return;

      this.notDeclaredCatItems = this.allNotDeclaredCatItems = value;
      this.OnPropertyChanged(nameof(this.NotDeclaredCatItems));
    }
  }

  /// <summary>
  /// Возвращает или задает значение корректируемого идентификатора категории.
  /// </summary>
  public string CorrectingCatId
  {
    get => this.correctingCatId;
    set
    {
      if (value == this.correctingCatId)
        return;

      this.correctingCatId = value;
      // The backing field is cleared directly, so no filtering runs when the category changes.
      // SearchValue is still notified so the bound text box empties.
      this.searchValue = null;
      this.OnPropertyChanged(nameof(this.CorrectingCatId));
      this.OnPropertyChanged(nameof(this.SearchValue));
    }
  }

  /// <summary>
  /// Возвращает или задает коллекцию элементов моделей.
  /// </summary>
  public ObservableCollection<TreeItemM> TreeItemMColl
  {
    get => this.treeItemM;
    set
    {
      if (value == this.treeItemM)
        return;

      this.treeItemM = value;
      this.OnPropertyChanged(nameof(this.TreeItemMColl));
      // The tree's size drives IsEnabeCmbBox, so the combo box state is refreshed whenever the
      // tree is replaced.
      this.OnPropertyChanged(nameof(this.IsEnabeCmbBox));
    }
  }

  /// <summary>
  /// Возвращает или задает значение, указывающее, включен ли комбинированный блок.
  /// </summary>
  public bool IsEnabeCmbBox
  {
    // The getter ignores the backing field and is true only when there are at least two tree
    // items; a null collection gives false. The setter does not change the value that is read
    // back.
    get => this.TreeItemMColl?.Count > 1;
    set
    {
      if (value == this.isEnabeCmbBox)
        return;

      this.isEnabeCmbBox = value;
      this.OnPropertyChanged(nameof(this.IsEnabeCmbBox));
    }
  }

  private void onChanged()
  {
    // Clearing the search first resets the item list and the expansion state before a different
    // model is picked.
    this.SearchValue = null;
    // An item that has no parent model is treated as the model itself.
    RevitModelM rvm =
         this.SelectedTreeItem.ParentRevitModel
      ?? this.SelectedTreeItem as RevitModelM;

    // If no model is found, a warning is shown but the method continues, and the file dialog opens
    // with no initial directory.
    if(rvm is null)
      this.GuiBoss.SetErrMassege(
        "Не могу найти модель данного элемента",
        "Не могу найти модель данного элемента в ValidateDocCathegoriesVM.OnChanged",
        TaskDialogIcon.TaskDialogIconWarning);

    WinForms.OpenFileDialog ofd = new() {
      InitialDirectory = rvm?.WorkingDir,
      Filter = "Файлы Revit (*.rvt; *.rfa)|*.rvt;*.rfa",
      Title = "Выберите файл модели",
      Multiselect = false
    };

    if(ofd.ShowDialog() is not WinForms.DialogResult.OK)
    {
      // A cancelled dialog moves the selection back to the first tree item, which throws if the
      // tree is empty.
      this.SelectedTreeItem = this.TreeItemMColl.First();
      return;
    }

    // The chosen file path is passed to the shared model handler instance.
    GemsModelHandler.Instance.ExtDataPath = ofd.FileName;
  }

  /// <summary>
  /// Возвращает или задает выбранный элемент дерева.
  /// </summary>
  public TreeItemM SelectedTreeItem
  {
    get => this.selectedTreeItem;
    set
    {
      if (value == this.selectedTreeItem)
        return;

      this.selectedTreeItem = value;
      this.OnPropertyChanged(nameof(this.SelectedTreeItem));
    }
  }

  //!Commands
  /// <summary>
  /// Возвращает или задает ретрансляционную команду для закрытия параметрического окна Revit.
  /// </summary>
  public RelayCommand CloseRvtPrmCmd { get; private set; }

  /// <summary>
  /// Возвращает или задает ретрансляционную команду для сохранения карты параметров.
  /// </summary>
  public RelayCommand SavePrmsMapCmd { get; private set; }

  /// <summary>
  /// Возвращает или задает ретрансляционную команду для поиска соответствующих элементов категории.
  /// </summary>
  public RelayCommand FindCorrectCatElmtsCmd { get; private set; }
  //!Command functions
  /// <summary>
  /// Базовый конструктор класса.
  /// Инициализирует команды в ViewModel
  /// </summary>
  public CorrectCatIdVM() : base()
  {
    // Commands must exist before the view binds to them.
    this._initCommands();
  }

  private void _initCommands()
  {
    this.CloseRvtPrmCmd = new RelayCommand(() => this.OnClose(), () => this.CanClose());
    this.SavePrmsMapCmd = new RelayCommand(() => this.OnSavePrmsMap(), () => this.CanSavePrmsMap());
    this.FindCorrectCatElmtsCmd = new RelayCommand(() => this.OnFindCorrectCatElmts(), () => this.CanFindCorrectCatElmts());
  }

  private void OnClose() { }
  /// <summary>
  /// Определяет, можно ли выполнить действие закрытия.
  /// </summary>
  /// <returns>Возможно ли закрытие</returns>
  private bool CanClose()
  {
    return true;
  }

  private void OnSavePrmsMap() { }
  /// <summary>
  /// Определяет, можно ли сохранить карту параметров.
  /// </summary>
  /// <returns>Возможно ли сохранение</returns>
  private bool CanSavePrmsMap()
  {
    return true;
  }

  private void OnFindCorrectCatElmts() { }
  /// <summary>
  /// Определяет, можно ли выполнить поиск соответствующих элементов категории.
  /// </summary>
  /// <returns>Возмоджен ли поиск</returns>
  private bool CanFindCorrectCatElmts()
  {
    return true;
  }

  public void CleanFields()
  {
  }
}
}
