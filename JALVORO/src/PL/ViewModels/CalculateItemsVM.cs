/*
 * Backs a calculation-report window. It holds the report table, the result collections and UI
 * flags, and exposes relay commands for a view to bind. Setting TabSelectedValue compares the tab
 * text with localized resource strings and turns on the export button for three tabs. Export
 * passes the whole view model to a helper. FillReutReport makes the fixed descriptive columns of
 * DataReut read-only, so DataReut must be assigned before it is called.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using CommunityToolkit.Mvvm.Input;

using TCADCATCOM.DL.Models;
using TCADCATCOM.PL.Models;
using TCADCATCOM.BL.Services;

using JALVORO.Common;
using JALVORO.DL;
using JALVORO.PL.Views;

namespace JALVORO.PL.ViewModels;

public partial class CalculateItemsVM : BaseVM
{
    #region Private Properties
    /// <summary>
    /// Table behind the Reut report; FillReutReport only acts once this is non-null.
    /// </summary>
    private DataTable dataReut = null;
    private string calcReportHeader = null;

    /// <summary>
    /// Neither this collection's property nor CalcReportStartEndTime raises a change notification
    /// on set, so replacing the instance is not seen by existing bindings.
    /// </summary>
    ObservableCollection<CalculateItemM> _calculateItemCollM = new ObservableCollection<CalculateItemM>();
    CalcReportStartEndTimeM calcReportStartEndTime;

    ObservableCollection<TCADCATCOM.PL.Models.DebugM.Result1M> _result1CollM = new ObservableCollection<TCADCATCOM.PL.Models.DebugM.Result1M>();

    private bool isRTL = false;

    private string tabSelectedValue;
    private bool isEnabledExportToExcelBtn;

    #endregion // Private


    #region Ctor
    public CalculateItemsVM()
    {
        _initCommands();
    }
    #endregion // Ctor


    #region Public Properties
    public ActiveViewDocument CurDocument { get; set; }

    public DataTable DataReut
    {
        get { return dataReut; }
        set
        {
            dataReut = value; OnPropertyChanged(nameof(DataReut));
        }
    }

    public string CalcReportHeader
    {
        get { return calcReportHeader; }
        set
        {
            calcReportHeader = value;
            // nameof yields only the text "SelectionType", so this raises a notification under
            // that name on this object, next to CalcReportHeader.
            OnPropertyChanged(nameof(CalcReportHeader), nameof(CalcReportSelectionVM.SelectionType));
        }
    }

    public ObservableCollection<CalculateItemM> CalculateItemCollM { get => _calculateItemCollM; set => _calculateItemCollM = value; }
    public CalcReportStartEndTimeM CalcReportStartEndTime { get => calcReportStartEndTime; set => calcReportStartEndTime = value; }

    public ObservableCollection<TCADCATCOM.PL.Models.DebugM.Result1M> Result1CollM
    {
        get => _result1CollM;
        set
        {
            _result1CollM = value; OnPropertyChanged(nameof(Result1CollM));
        }
    }

    public bool IsRTL
    {
        get => isRTL;
        set { isRTL = value; OnPropertyChanged(nameof(IsRTL)); }
    }

    public string TabSelectedValue
    {
        get { return tabSelectedValue; }
        set
        {
            tabSelectedValue = value;
            OnPropertyChanged(nameof(TabSelectedValue));
            // Runs after the notification, so bindings see the new tab before the export flag is
            // updated.
            isTabSelectedValueChanged();
        }
    }

    private void isTabSelectedValueChanged()
    {
        // Compares against localized resource text, so the match follows the current UI language;
        // any other tab leaves the export flag as it was rather than clearing it.
        if (tabSelectedValue == AppSetting.GetResStrByKey("TEXT_CalculationResults"))
        {
            IsEnabledExportToExcelBtn = true;
        }
        else if (tabSelectedValue == AppSetting.GetResStrByKey("TEXT_Examination"))
        {
            IsEnabledExportToExcelBtn = true;
        }
        else if (tabSelectedValue == AppSetting.GetResStrByKey("TEXT_Reut"))
        {
            IsEnabledExportToExcelBtn = true;
        }
    }

    public bool IsEnabledExportToExcelBtn
    {
        get { return isEnabledExportToExcelBtn; }
        set { isEnabledExportToExcelBtn = value; OnPropertyChanged(nameof(IsEnabledExportToExcelBtn)); }
    }
    #endregion // Public


    #region Public Commands

    public RelayCommand CloseCmd { get; private set; }
    public RelayCommand ExportToExcelCmd { get; private set; }
    public RelayCommand FocusableChangedCmd { get; private set; }
    public RelayCommand<object> ShowElementsCmd { get; private set; }
    public RelayCommand<object> ShowElementCmd { get; private set; }
    public RelayCommand BtnRTLCmd { get; private set; }

    #endregion // Public Commands


    #region Public Commands Methods

    void _initCommands()
    {
        CloseCmd = new RelayCommand(OnClose, CanClose);
        ExportToExcelCmd = new RelayCommand(OnExportToExcel, CanExportToExcel);
        FocusableChangedCmd = new RelayCommand(OnFocusableChanged, CanFocusableChanged);
        // The lambda drops the parameter because CanShowElements takes none.
        ShowElementsCmd = new RelayCommand<object>(OnShowElements, param => CanShowElements());
        ShowElementCmd = new RelayCommand<object>(OnShowElement, CanShowElement);
        BtnRTLCmd = new RelayCommand(OnBtnRTL, CanBtnRTL);
    }


    void OnClose()
    {
        Close();
    }
    bool CanClose() => true;


    //==================================================
    void OnExportToExcel()
    {
        // The helper receives the whole view model and reads whatever state it needs from it.
        BL.Helpers.ExportToExcel.ExportCalculateItemsVMToExcel(this);
    }

    string GetDefaultDir()
    {
        CalculateReportSelectionView view = new CalculateReportSelectionView() { DataContext = new CalculateReportSelectionVM() };
        // ShowDialog blocks until the dialog closes; the method then returns null.
        view.ShowDialog();
        return null;
    }

    string GetDefaultFileName()
    {
        string nxDocName = CurDocument.Name;
        List<string> words = nxDocName.Split('.').ToList();
        // Removes the words after "rvt" except the last one, so Last() below is the final word. A
        // name with no "rvt" word, such as an unsaved document's, skips the removal. Example:
        // "A.rvt.x.y" gives words [A, rvt, y] and returns "A.rvt.x".
        if (words.Contains("rvt"))
            words.RemoveRange(words.IndexOf("rvt"), words.Count - 1 - words.IndexOf("rvt"));
        // Replace removes every occurrence of "." plus the last word, not only the trailing one:
        // "A.b.A.b" has no "rvt", its last word is "b", and it gives "A.A".
        return nxDocName.Replace("." + words.Last(), String.Empty);
    }



    bool CanExportToExcel() => true;
    //==================================================

    //==================================================
    void OnFocusableChanged()
    {
    }
    bool CanFocusableChanged() => true;
    //==================================================

    void OnShowElements(object param)
    {
    }

    bool CanShowElements() => true;

    void OnShowElement(object param)
    {
    }
    bool CanShowElement(object param) => true;

    void OnBtnRTL()
    {
        // Toggling through the property, not the field, raises the IsRTL notification.
        IsRTL = !IsRTL;
    }
    bool CanBtnRTL() => true;


    //==================================================
    public void OnUpdateTitleSaved()
    {

    }

    public void OnUpdateTitleCalculated()
    {

    }

    public void FillReutReport()
    {
        // A null table makes this a no-op.
        if (DataReut is not null)
        {
            columnToReadOnly(DataReut.Columns);
            return;
        }
    }

    void columnToReadOnly(DataColumnCollection columns)
    {
        // The DataColumnCollection indexer returns null for an unknown name, so a table lacking
        // any of these nine columns throws NullReferenceException here.
        columns["Id"].ReadOnly = true;
        columns["GridRowTypeCol"].ReadOnly = true;
        columns["AutoIconCol"].ReadOnly = true;
        columns["CategoryCol"].ReadOnly = true;
        columns["SubCategoryCol"].ReadOnly = true;
        columns["TypeCol"].ReadOnly = true;
        columns["DescBeforeCol"].ReadOnly = true;
        columns["Unit"].ReadOnly = true;
        columns["Quantity"].ReadOnly = true;
    }
    #endregion // Methods

}
