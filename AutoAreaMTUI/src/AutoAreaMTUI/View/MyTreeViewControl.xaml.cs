/*
 * Code-behind for the MyTreeViewControl user control; the constructor only loads its XAML layout
 * through InitializeComponent.
 */
using AutoAreaMTUI.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace AutoAreaMTUI.View
{
    /// <summary>
    /// Interaction logic for MyTreeViewControl.xaml
    /// </summary>
    public partial class MyTreeViewControl : UserControl
    {
        public MyTreeViewControl()
        {
            InitializeComponent();
        }
    }
}
