/*
 * Backs the dialog in which a user picks a sheet and a header row from the workbook at
 * ExcelFileFullPath and tags its columns by type. Choosing a sheet or header row rebuilds
 * SheetColumnColl from a row of sheetData, with one SheetColumn per column index and each type
 * reset to NONE. OK closes the dialog only when the tags pass validation. GetExcelConfigurationM
 * then turns the path, sheet, header row and the PARTCODE and CATEGORY column indexes into a new
 * configuration model.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALVORO.PL.Models;
using JALVORO.PL.Views;
using TCADCATCOM;
using TCADCATCOM.PL.Models;
using TCADCATCOM.Utils;


namespace JALVORO.PL.ViewModels
{
    public class ExcelConfigurationVM : BaseDialogVM
    {
        /// <summary>
        /// Rows of cell text, indexed first by row and then by column.
        /// </summary>
        private List<List<string>> sheetData;
        private ExcelConfigurationM excelConfigurationM;
        private List<string> sheetColl;
        private string selectedSheet;
        private ObservableCollection<SheetColumn> sheetColumnColl;
        private int numericUpDownMaxVal;
        private int headerRowNum;
        public string ExcelFileFullPath;

        public ExcelConfigurationM ExcelConfigurationM
        {
            get { return excelConfigurationM; }
            set
            {
                excelConfigurationM = value;
                OnMPropertyChanged();
            }
        }

        public List<string> SheetColl
        {
            get
            {
                return sheetColl;
            }
            set
            {
                sheetColl = value;
                OnMPropertyChanged();
            }
        }

        public string SelectedSheet
        {
            get
            {
                return this.selectedSheet;
            }
            set
            {
                this.selectedSheet = value;
                this.OnMPropertyChanged();
                // Runs after the change notification and rebuilds the column list, which discards
                // any column types already chosen.
                this.updateSheetData();
            }
        }

        /// <summary>
        /// The column count comes from the first row: five cells give NumericUpDownMaxVal 4, the
        /// highest column index. The columns are then rebuilt from the current header row.
        /// </summary>
        private void updateSheetData()
        {
            NumericUpDownMaxVal = this.sheetData[0].Count - 1;
            this.fillSheetColumnColl(sheetData[HeaderRowNum]);
        }

        public ObservableCollection<SheetColumn> SheetColumnColl
        {
            get
            {
                return this.sheetColumnColl;
            }
            set
            {
                this.sheetColumnColl = value;
                OnMPropertyChanged();
            }
        }

        public int NumericUpDownMaxVal
        {
            get
            {
                return this.numericUpDownMaxVal;
            }
            set
            {
                this.numericUpDownMaxVal = value;
                OnMPropertyChanged();
            }
        }

        public int HeaderRowNum
        {
            get
            {
                return this.headerRowNum;
            }
            set
            {
                this.headerRowNum = value;
                // The list is rebuilt before the change is raised; HeaderRowNum must be a valid
                // row index of sheetData.
                this.onHeaderRowNumChanged();
                OnMPropertyChanged();
            }
        }

        private void onHeaderRowNumChanged()
        {
            this.fillSheetColumnColl(this.sheetData[this.HeaderRowNum]);
        }

        /// <summary>
        /// Clears and refills the same collection object, so the bound view keeps its reference.
        /// Indexes 0 to NumericUpDownMaxVal are inclusive, so rowData needs at least that many plus
        /// one cells; with a maximum of 4 the ids are "0" to "4".
        /// </summary>
        private void fillSheetColumnColl(List<string> rowData)
        {
            this.SheetColumnColl.Clear();
            for (int i = 0; i <= this.NumericUpDownMaxVal; i++)
            {
                SheetColumn sheetColumn = new SheetColumn(i.ToString(), rowData[i]);
                sheetColumn.ColumnType = ColumnTypeColl.NONE;
                this.SheetColumnColl.Add(sheetColumn);
            }
        }

        public ExcelConfigurationVM(string excelFileFullPath)
        {
            this.ExcelFileFullPath = excelFileFullPath;
            // Created before anything can call fillSheetColumnColl, which clears this collection.
            this.SheetColumnColl = new ObservableCollection<SheetColumn>();
            _initCommands();
            OnMPropertyChanged();
        }
        
        public RelayCommand OKBtnCmd { get; private set; }

        private void _initCommands()
        {
            this.OKBtnCmd = new RelayCommand(OnOKBtn, CanOKBtn);
        }

        private void OnOKBtn()
        {
            // When validation fails it has already shown a message, and the dialog stays open.
            if (validation())
                CloseAction(true);
        }

        private bool CanOKBtn()
        {
            return true;
        }

        /// <summary>
        /// The OK button requires that a column is tagged PARTCODE, and that no two columns share
        /// the PARTCODE or CATEGORY type.
        /// </summary>
        private bool validation()
        {
            // PARTCODE is checked first, so a missing part code is reported before any duplicate;
            // a CATEGORY column may be left out.
            var columnType = ColumnTypeColl.PARTCODE;
            if (!IsContainColumnTypeColl(columnType))
            {
                this.ShowMessage("Please selecte " + columnType + " Type");
                return false;
            }

            foreach (var type in new[] { ColumnTypeColl.PARTCODE, ColumnTypeColl.CATEGORY })
            {
                if (IsContainDuplicateColumnType(type))
                {
                    this.ShowMessage("Please selecte only one " + type + " Type");
                    return false;
                }
            }

            return true;
        }

        private bool IsContainColumnTypeColl(ColumnTypeColl columnType)
        {
            return this.SheetColumnColl.Any(x => x.ColumnType == columnType);
        }

        private bool IsContainDuplicateColumnType(ColumnTypeColl columnType)
        {
            return this.SheetColumnColl.Count(x => x.ColumnType == columnType) > 1;
        }

        /// <summary>
        /// Builds a new model each call and writes the same indexes both to its own fields and to
        /// its CatalogEditorM. The CATEGORY index feeds both FamilyColumnIndex and CategoryIndex.
        /// </summary>
        public ExcelConfigurationM GetExcelConfigurationM()
        {
            ExcelConfigurationM excelConfigurationM = new ExcelConfigurationM();
            excelConfigurationM.Path = this.ExcelFileFullPath;
            excelConfigurationM.SheetName = this.SelectedSheet;

            int partCodeColumnIndex = this.getSelectedColumnIndexColumn(ColumnTypeColl.PARTCODE);
            int categoryColumnIndex = this.getSelectedColumnIndexColumn(ColumnTypeColl.CATEGORY);

            excelConfigurationM.PartCodeColumnIndex = partCodeColumnIndex;
            excelConfigurationM.FamilyColumnIndex = categoryColumnIndex;
            excelConfigurationM.CatalogEditorM.CategoryIndex = categoryColumnIndex;
            excelConfigurationM.CatalogEditorM.PartIdIndex = partCodeColumnIndex;
            excelConfigurationM.CatalogEditorM.ExcelPath = excelConfigurationM.Path;
            excelConfigurationM.CatalogEditorM.SheetName = excelConfigurationM.SheetName;
            excelConfigurationM.CatalogEditorM.HeaderRow = this.HeaderRowNum;

            return excelConfigurationM;
        }

        private int getSelectedColumnIndexColumn(ColumnTypeColl columnType)
        {
            // SingleOrDefault gives 0 when no column has the type, the same as the first column's
            // index, and throws when more than one has it, which validation rules out for PARTCODE
            // and CATEGORY. ColumnId parses because fillSheetColumnColl sets it from the loop
            // index.
            return this.SheetColumnColl.Where(x => x.ColumnType == columnType)
                   .Select(x => int.Parse(x.ColumnId)).SingleOrDefault();
        }
    }
}
