/*
 * Plain view that only loads its markup.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    public partial class MainDescriptionView : BaseView
    {
        public MainDescriptionView()
        {
            InitializeComponent();
        }
    }
}
