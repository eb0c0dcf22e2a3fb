/*
 * Plain view that only loads its markup.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    public partial class SelectedCatalogItemsView : BaseView
    {
        public SelectedCatalogItemsView()
        {
            InitializeComponent();
        }
    }
}
