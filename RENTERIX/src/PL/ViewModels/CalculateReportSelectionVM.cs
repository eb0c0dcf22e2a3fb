using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// This View Model is used to present Dialog with three options
    /// 1. Selected 
    /// 2. Visible
    /// 3. Whole Project
    /// </summary>
    public class CalculateReportSelectionVM : BaseDialogVM
    {
		#region Private Props
		private string _selectionType;
		private bool _isCheckedSelectedElement;
		private bool _isCheckedVisibleElements;
		private bool _isCheckedAllProjectElements;
		#endregion Private Props

		#region Public Props
		/// <summary>
		/// This setter only stores the string. It does not touch the three IsChecked flags, so
		/// setting SelectionType alone leaves the radio states as they were.
		/// </summary>
		public string SelectionType
		{
			get => _selectionType;
			set
			{
				_selectionType = value;
			}
		}
		private void selectRadioButton(string selectedType)
        {
        }

		/// <summary>
		/// The three IsChecked flags are independent fields. Setting one does not clear the other
		/// two in these setters, so any one-of-three rule has to be kept by whoever sets them.
		/// </summary>
		public bool IsCheckedSelectedElement
		{
			get => _isCheckedSelectedElement;
			set
			{
				_isCheckedSelectedElement = value;
			}
		}
		public bool IsCheckedVisibleElements
		{
			get => _isCheckedVisibleElements;
			set
			{
				_isCheckedVisibleElements = value;
            }
        }
		public bool IsCheckedAllProjectElements
        {
            get => _isCheckedAllProjectElements;
            set
            { 
                _isCheckedAllProjectElements = value;
            }
        }
        #endregion Public Props

        #region Constructor
        public CalculateReportSelectionVM()
        {
            _initCommands();
        }
        #endregion Constructor

        #region Commands
        /// <summary>
        /// Gets the SelectedElementsCmd
        /// </summary>
        /// <value>The SelectedElementsCmd</value>
        public RelayCommand SelectedElementsCmd { get; private set; }
        /// <summary>
        /// Gets the VisibleElementsCmd
        /// </summary>
        /// <value>The VisibleElementsCmd</value>
        public RelayCommand VisibleElementsCmd { get; private set; }
        /// <summary>
        /// Gets the AllProjectElementsCmd
        /// </summary>
        /// <value>The AllProjectElementsCmd</value>
        public RelayCommand AllProjectElementsCmd { get; private set; }
        #endregion Commands

        #region Command Methods
        private void _initCommands()
        {
            // Each option gets its own command. The matching Can methods below all return true, so
            // none of the three options is ever disabled by its command.
            SelectedElementsCmd = new RelayCommand(OnSelectedElement, CanSelectedElement);
            VisibleElementsCmd = new RelayCommand(OnVisibleElements, CanVisibleElements);
            AllProjectElementsCmd = new RelayCommand(OnAllProjectElements, CanAllProjectElements);
        }

        /// <summary>
        /// Method to invoke when the SelectedElementsCmd command is executed
        /// </summary>
        private void OnSelectedElement()
        {
        }

        /// <summary>
        /// Method to check whether the SelectedElementsCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanSelectedElement()
        {
            return true;
        }

        private void OnVisibleElements()
        {
        }

        private bool CanVisibleElements()
        {
            return true;
        }

        private void OnAllProjectElements()
        {
        }

        /// <summary>
        /// Method to check whether the AllProjectElementsCmd command can be executed
        /// </summary>
        /// <returns><c>true</c> if command can be executed; otherwise, <c>false</c></returns>
        private bool CanAllProjectElements()
        {
            return true;
        }
        #endregion Command Methods
    }
}
