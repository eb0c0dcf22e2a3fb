#region NameSpace

using System.Collections.ObjectModel;

using Autodesk.Revit.UI;

using CommunityToolkit.Mvvm.Input;
using TCADCATCOM.PL.Models;
using TCADCATCOM.PL.ViewModels;
using System.Windows;
using System.Windows.Controls;

using RENTERIX.PL.Models;
using RENTERIX.PL.Views;
#endregion

namespace RENTERIX.PL.ViewModels
{
    /// <summary>
    /// Lists the selected catalogue items and opens the main window when an item is chosen.
    /// </summary>
    public class SelectedCatalogItemsVM : BaseVM
    {
        #region Private Variable
        private ObservableCollection<SelectedCatalogItemM> selectedCatalogItemMs;
        #endregion

        #region Contructor

        public SelectedCatalogItemsVM()
        {
            _initCommands();
        }

        #endregion

        #region Properties
        public ObservableCollection<SelectedCatalogItemM> SelectedCatalogItemMs
        {
            get { return selectedCatalogItemMs; }
            set
            {
                selectedCatalogItemMs = value;
                OnPropertyChanged(nameof(SelectedCatalogItemMs));
            }
        }
        #endregion

        #region Commands

        private void _initCommands()
        {
            CloseCmd = new RelayCommand(OnClose, CanClose);
            // The command parameter is accepted but never read by OnSelectedElement.
            SelectedElementCmd = new RelayCommand<object>(OnSelectedElement, param => CanSelectedElement());
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// </summary>
        public RelayCommand CloseCmd { get; private set; }

        // Method to execute "CloseCmd"
        private void OnClose()
        {
            // This only closes the dialog and does not set a result.
            CloseDialog();
        }

        // Method to check whether the "CloseCmd" can be executed
        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Command property as its name and type RelayCommand and make that command as a public access.
        /// First call Root window to map historical parameters then close dialog window
        /// </summary>
        public RelayCommand<object> SelectedElementCmd { get; private set; }

        // Method to execute "SelectedElementCmd"
        private void OnSelectedElement(object param)
        {


            //close SelectedCatalogItemsView.xaml that opend from main view
            CloseDialog();

            //create MainView and show
            MainVM mainVM = new MainVM();

            //Set RootWindow Data Context
            MainView mainView = new MainView(mainVM);

            //Set Root Window is same
            new AppProperties().Set(mainView, Application.Current as IExternalApplication);

            // Show is modeless, so control returns at once. This dialog was closed above, before
            // the new main window and its view model were created.
            mainView.Show();
        }

        // Method to check whether the "SelectedElementCmd" can be executed
        private bool CanSelectedElement()
        {
            return true;
        }

        #endregion
    }
}
