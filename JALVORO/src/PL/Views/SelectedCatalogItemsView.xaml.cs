/*
 * Code-behind for the selected catalog items view. It only builds its XAML-declared content
 * through InitializeComponent and has no logic of its own.
 */
using System.Windows;
using JALVORO.PL.ViewModels;

namespace JALVORO.PL.Views
{
    /// <summary>
    /// Interaction logic for SelectedCatalogItemsView.xaml
    /// </summary>
    public partial class SelectedCatalogItemsView : BaseView
    {
        public SelectedCatalogItemsView()
        {
            InitializeComponent();
        }
    }
}
