/*
 * Code-behind for a report selection dialog view. It only builds its XAML content and inherits
 * dialog behavior from BaseDialogView.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace JALVORO.PL.Views
{
    public partial class CalculateReportSelectionView : BaseDialogView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalculateReportSelectionView()
        {
            InitializeComponent();
        }
    }
}
