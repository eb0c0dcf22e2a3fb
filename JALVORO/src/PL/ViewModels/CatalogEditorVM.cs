/*
 * Holds a bindable collection of unit catalogs and passes the editor model to BaseDialogVM, then
 * runs _initCommands.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Windows;
using Autodesk.Revit.DB;
using TCADCATCOM;
using TCADCATCOM.DL.Models;
using TCADCATCOM.Extensions;
using TCADCATCOM.Models;
using TCADCATCOM.PL.Models;
using TCADCATCOM.PL.Views;
using TCADCATCOM.PL.ViewModels;
using JALVORO.PL.Models;
using System.Windows.Controls;
using System.Linq.Expressions;
using JALVORO.PL.LiveModelData;
using Autodesk.Revit.UI;

namespace JALVORO.PL.ViewModels
{
    public class CatalogEditorVM : BaseDialogVM
    {
        private ObservableCollection<UnitsCatalogM> _unitsCatalogs;
        /// <summary>
        /// Reassigning the collection raises a change; adding or removing items relies on the
        /// collection's own notifications.
        /// </summary>
        public ObservableCollection<UnitsCatalogM> UnitsCatalogs
        {
            get { return this._unitsCatalogs; }
            set
            {
                this._unitsCatalogs = value;
                OnMPropertyChanged();
            }
        }

        public CatalogEditorVM(CatalogEditorM model) : base(model)
        {
            _initCommands();           
        }
    }
}
