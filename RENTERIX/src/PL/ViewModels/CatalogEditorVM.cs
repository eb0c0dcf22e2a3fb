/*
 * Dialog view model that holds the units catalog list shown in an editable grid, stored in one
 * field and read or replaced through one property.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using RENTERIX.PL.Converters;
using RENTERIX.PL.Views;
using TCADCATCOM.PL.Models;

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// View Model to present With Editable Grid
    /// </summary>
    public class CatalogEditorVM : BaseDialogVM
    {
        #region Private Props
        private ObservableCollection<UnitsCatalogM> _unitsCatalogs;
        #endregion Private Props

        #region Public Props
        /// <summary>
        /// This setter stores the new list without raising a change event.
        /// </summary>
        public ObservableCollection<UnitsCatalogM> UnitsCatalogs
        {
			get => _unitsCatalogs;
			set
			{
				_unitsCatalogs = value;
			}
		}
        #endregion Public Props

        #region Constructor
        public CatalogEditorVM(CatalogEditorM model)
        {
		}
        #endregion Constructor
    }
}
