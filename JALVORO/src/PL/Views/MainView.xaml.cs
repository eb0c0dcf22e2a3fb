using System.Windows;
using JALVORO.PL.ViewModels;

namespace JALVORO.PL.Views;

/// <summary>
/// Interaction logic for MainView.xaml
/// </summary>
public partial class MainView : BaseView
{
    public MainView()
    {
        InitializeComponent();
        // Hooked in code rather than XAML so the handler can be detached once it has seen a
        // MainVM.
        Loaded += BaseView_Loaded;
    }
    void BaseView_Loaded(object sender, RoutedEventArgs e)
    {
        // Until the DataContext is a MainVM the handler stays attached and runs again on the next
        // Loaded.
        if (DataContext is MainVM vm)
        {
            // Remove the handler so it does not run again on later DataContext changes
            Loaded -= BaseView_Loaded;
        }
    }
}
