/*
 * Dialog view bound to the shared context. On load it ticks ViewAllElements when the process is
 * valid and otherwise sets isViewAllElements directly, and closing the dialog always accepts it.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    public partial class CalculateReportSelectionView : BaseDialogView
    {
        public CalculateReportSelectionView()
        {
            InitializeComponent();

            DataContext = context;

            Loaded += delegate
            {
                if (context.isProcessValid)
                {
                    ViewAllElements.IsChecked = true;
                }
                else
                {
                    context.isViewAllElements = true;
                }
            };
            Closed += delegate
            {
                AcceptAndClose();
            };

            KeyUp += BaseDialogView_KeyUp;
        }
    }
}
