/*
 * Plain view that only loads its markup and sets no data context of its own.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    public partial class CorrectCatIdView : BaseView
    {
        public CorrectCatIdView()
        {
            InitializeComponent();
        }
    }
}
