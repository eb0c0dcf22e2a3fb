/*
 * Code-behind for an Excel configuration dialog view. It only builds XAML content and inherits
 * BaseDialogView behavior.
 */
using System.Runtime.CompilerServices;

namespace JALVORO.PL.Views
{
    public partial class ExcelConfigurationView : BaseDialogView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExcelConfigurationView()
        {
            InitializeComponent();
        }
    }
}
