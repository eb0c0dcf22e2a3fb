/*
 * Code-behind for a settings dialog view: it builds its XAML content and inherits Escape-to-close,
 * close and dragging from BaseDialogView.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace JALVORO.PL.Views
{
    public partial class AppSettingsView : BaseDialogView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppSettingsView()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
