using AutoAreaMTUI.ViewModel;
using Autodesk.Revit.UI;
using System.Windows;
using System.Windows.Controls;

namespace AutoAreaMTUI.View
{
    /// <summary>
    /// Interaction logic for AutoAreaExplorer.xaml
    /// </summary>
    public partial class AutoAreaExplorer : Page, IDockablePaneProvider
    {
        public AutoAreaExplorer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Revit calls this when the pane is registered; the page itself becomes the pane content.
        /// </summary>
        public void SetupDockablePane(DockablePaneProviderData data) // IDockablePaneProvider 인터페이스 함수
        {
            // DockablePane 의 시작 크기, 배치 등을 정의한다.
            data.FrameworkElement = this;
            data.InitialState = new DockablePaneState();
            // Tabbed opens the pane as a tab beside other docked panes, not against a side edge.
            data.InitialState.DockPosition = DockPosition.Tabbed;
        }
    }
}
