using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JALVORO.PL.Views;

/// <summary>
/// Interaction logic for RvtParametersMaping.xaml
/// </summary>
public partial class RvtParametersMaping : BaseView
{
    public RvtParametersMaping()
    {
        InitializeComponent();
        ThisParamsMap.Loaded += ThisParamsMap_Loaded;
    }

    private void ThisParamsMap_Loaded(object sender, RoutedEventArgs e)
    {
    }
    /// <summary>
    /// Cancels the typed input whenever the composed text holds anything but digits and '.', so
    /// disallowed characters never reach the box.
    /// </summary>
    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
#pragma warning disable CS8600
        TextBox thisSender = sender as TextBox;
        e.Handled = new System.Text.RegularExpressions.Regex("[^0-9.]+").IsMatch(e.Text);
#pragma warning restore CS8600
    }
}
