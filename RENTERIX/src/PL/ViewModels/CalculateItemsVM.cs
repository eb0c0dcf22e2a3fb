using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Animation;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using TCADCATCOM.DL.Models;
using TCADCATCOM.DL.Services;
using TCADCATCOM.Extensions;
using TCADCATCOM.PL.Models;
using TCADCATCOM.PL.Models.DebugM;
using RENTERIX.DL.CmnCmdManager;

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// View Model for <see cref="Dialog.CalculateItemsDlg"/>
    /// </summary>
    public class CalculateItemsVM : BaseVM
    {
        #region Private Props
        /// <summary>
        /// Backs CurDocument.
        /// </summary>
        private ActiveViewDocument curDocument;
        private System.Data.DataTable dataReut;
        private string calcReportHeader;
        private ObservableCollection<CalculateItemM> _calculateItemCollM;
        private CalcReportStartEndTimeM calcReportStartEndTime;
        private ObservableCollection<Result1M> _result1CollM;
        private bool isRTL;
        private string tabSelectedValue;
        private bool isEnabledExportToExcelBtn;
        #endregion Private Props

        #region Public Props
        public ActiveViewDocument CurDocument
        {
            get
            {
                return curDocument;
            }
            set
            {
                curDocument = value;
            }
        }
        public System.Data.DataTable DataReut
        {
            get
            {
                return dataReut;
            }
            set
            {
                dataReut = value;
            }
        }
        public string CalcReportHeader
        {
            get
            {
                return calcReportHeader;
            }
            set
            {
                calcReportHeader = value;
            }
        }
        public ObservableCollection<CalculateItemM> CalculateItemCollM
        {
            get
            {
                return _calculateItemCollM;
            }
            set
            {
                _calculateItemCollM = value;
            }
        }
        public CalcReportStartEndTimeM CalcReportStartEndTime
        {
            get
            {
                return calcReportStartEndTime;
            }
            set
            {
                calcReportStartEndTime = value;
            }
        }
        public ObservableCollection<Result1M> Result1CollM
        {
            get
            {
				return _result1CollM;
            }
            set
            {
				_result1CollM = value;
            }
		}
		public bool IsRTL
		{
			get
			{
				return isRTL;
			}
			set
			{
				isRTL = value;
			}
		}
		public string TabSelectedValue
		{
			get { return tabSelectedValue; }
			set
			{
				tabSelectedValue = value;
				// The field is assigned before this call because the switch reads the field, not
				// the incoming value. Reversing the two lines would enable the button for the
				// previous tab.
				isTabSelectedValueChanged();
			}
		}
		private void isTabSelectedValueChanged()
        {
            // The match is an ordinal, case-sensitive string comparison. Only "tabItem1" and
            // "tabItem3" enable export. "tabItem2", any other spelling such as "TabItem1", and
            // null all fall to a disabled button.
            switch (tabSelectedValue)
            {
                case "tabItem1":
                    IsEnabledExportToExcelBtn = true;
                    break;
                case "tabItem2":
                    IsEnabledExportToExcelBtn = false;
                    break;
                case "tabItem3":
                    IsEnabledExportToExcelBtn = true;
                    break;
                default:
                    IsEnabledExportToExcelBtn = false;
                    break;
            }
        }
        /// <summary>
        /// This flag is recomputed on every TabSelectedValue assignment, so a value set directly
        /// here is overwritten at the next tab change.
        /// </summary>
        public bool IsEnabledExportToExcelBtn
        { 
			get
			{
				return isEnabledExportToExcelBtn;
			}
			set
			{
				isEnabledExportToExcelBtn = value;
			}
		}
        #endregion Public Props

        #region Commands
        /// <summary>
        /// Gets the CloseCmd
        /// </summary>
        /// <value>The CloseCmd</value>
        public RelayCommand CloseCmd { get; private set; }
        /// <summary>
        /// Gets the ExportToExcelCmd
        /// </summary>
        /// <value>The ExportToExcelCmd</value>
        public RelayCommand ExportToExcelCmd { get; private set; }
        /// <summary>
        /// Gets the FocusableChangedCmd
        /// </summary>
        /// <value>The FocusableChangedCmd</value>
        public RelayCommand FocusableChangedCmd { get; private set; }
		/// <summary>
		/// Gets the ShowElementsCmd
		/// </summary>
		/// <value>The ShowElementsCmd</value>
		public RelayCommand<object> ShowElementsCmd { get; private set; }
        /// <summary>
        /// Gets the ShowElementCmd
        /// </summary>
        /// <value>The ShowElementCmd</value>
        public RelayCommand<object> ShowElementCmd { get; private set; }
        /// <summary>
        /// Gets the BtnRTLCmd
        /// </summary>
        /// <value>The BtnRTLCmd</value>
        public RelayCommand BtnRTLCmd { get; private set; }
        #endregion
        
        #region Constructor
        public CalculateItemsVM() 
        {
            _initCommands();
		}
        #endregion Constructor
        
        #region Command Methods
        /// <summary>
        /// Creates the commands
        /// </summary>
        private void _initCommands() 
        {
            // Every command property stays null until this method runs, and the private setters
            // mean only this class can assign them.
            CloseCmd = new RelayCommand (OnClose, CanClose);
            ExportToExcelCmd = new RelayCommand (OnExportToExcel, CanExportToExcel);
            FocusableChangedCmd = new RelayCommand(OnFocusableChanged, CanFocusableChanged);
            // The lambda drops the command parameter, so the argument passed from the view never
            // affects whether ShowElementsCmd is enabled. ShowElementCmd, by contrast, hands its
            // parameter to CanShowElement.
            ShowElementsCmd = new RelayCommand<object>(OnShowElements, param => CanShowElements());
            ShowElementCmd = new RelayCommand<object>(OnShowElement, CanShowElement);
            BtnRTLCmd = new RelayCommand(OnBtnRTL, CanBtnRTL);
        }
        /// <summary>
        /// Method to invoke when the CloseCmd command is executed
        /// </summary>
        private void OnClose() 
        {
        }
        /// <summary>
        /// Method to check whether the CloseCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanClose()
        {
            // Closing is never blocked by this check.
            return true;
        }
        /// <summary>
        /// Method to invoke when the ExportToExcelCmd command is executed
        /// </summary>
        private void OnExportToExcel()
        {
        }
        private string GetDefaultDir()
        {
            return null;
        }
        private string GetDefaultFileName()
        {
            return null;
        }
        /// <summary>
        /// Method to check whether the ExportToExcelCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanExportToExcel()
        {
            // This always returns true, so the command never disables export by itself. The
            // tab-driven IsEnabledExportToExcelBtn flag is the only gate in this class.
            return true;
        }
        /// <summary>
        /// Method to invoke when the FocusableChangedCmd command is executed
        /// </summary>
        private void OnFocusableChanged()
        {
        }
        /// <summary>
        /// Method to check whether the FocusableChangedCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanFocusableChanged()
        {
            return true;
        }
        /// <summary>
        /// Method to invoke when the ShowElementsCmd command is executed
        /// </summary>
        private void OnShowElements(object param)
        {
        }
        /// <summary>
        /// Method to check whether the ShowElementsCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanShowElements()
        {
            return true;
        }

        private void OnShowElement(object param)
        {
        }
        /// <summary>
        /// Method to check whether the ShowElementCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanShowElement(object param)
        {
            return true;
        }

        /// <summary>
        /// Method to invoke when the BtnRTLCmd command is executed
        /// </summary>
        private void OnBtnRTL()
        {
        }

        /// <summary>
        /// Method to check whether the BtnRTLCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanBtnRTL()
        {
            return true;
        }
        #endregion Command Methods

        #region Public Method
        public void OnUpdateTitleSaved()
        {
        }
        public void OnUpdateTitleCalculated()
        {
        }
        #endregion Public Method

        #region Private Supplement Method
        private void columnToReadOnly(System.Data.DataColumnCollection columns)
        {
        }        
        #endregion Private Supplement Method
        
    }
}
