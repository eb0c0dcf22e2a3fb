using System.Windows.Controls;
using System.Windows;

namespace JALVORO.PL.Views;

/// <summary>
/// Interaction logic for MainDescriptionView.xaml
/// </summary>
public partial class MainDescriptionView : BaseView
{
    /// <summary>
    /// Builds the controls declared in the XAML; the view itself adds no behavior to BaseView.
    /// </summary>
    public MainDescriptionView()
    {
        InitializeComponent();
    }
}
