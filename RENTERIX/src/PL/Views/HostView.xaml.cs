/*
 * WPF page that Revit hosts as a dockable pane. The page shows a new MainView, merges the
 * DebugDictionary resources of the running assembly, and tries to make Escape close its window.
 * Both constructors do the same work.
 */
namespace RENTERIX.PL.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Autodesk.Revit.UI;

    using RENTERIX.RVT;

    public partial class HostView : Page, IDockablePaneProvider
    {
        public static readonly DependencyProperty DummyHostViewProperty =
            DependencyProperty.Register("DummyHostView", typeof(int), typeof(MainView), new UIPropertyMetadata(3));

        private DockablePaneProviderData _data;

        public int DummyHostView { get; set; }

        public HostView()
        {
            InitializeComponent();

            MainPanel.Content = new MainView();
            FixMahApps();
            FixAppLibraries();
        }

        public HostView(ExternalEvent exEvent, RvtRequestHandler handler)
        {
            InitializeComponent();

            MainPanel.Content = new MainView();
            FixMahApps();
            FixAppLibraries();
        }

        private void FixMahApps()
        {
            var debugDictionary = new ResourceDictionary()
            {
                Source = new System.Uri($"pack://application:,,,/{System.Reflection.Assembly.GetExecutingAssembly().GetName().Name};component/Resources/DebugDictionary.xaml", System.UriKind.Absolute),
            };
            this.Resources.MergedDictionaries.Add(debugDictionary);
        }

        private void FixAppLibraries()
        {
            // This runs from the constructor, before the page has a parent, so the Escape handler
            // is added only if a window is found at that moment.
            var win = Window.GetWindow(this) as Window;
            if (win is not null)
            {
                win.KeyDown += delegate (object sender, KeyEventArgs e)
                {
                    if (e.Key == Key.Escape)
                    {
                        win.Close();
                    }
                };
            }
        }

        /// <summary>
        /// Revit calls this when it registers the pane: the page itself becomes the pane's content,
        /// opened as a tab beside the other docked panes.
        /// </summary>
        public void SetupDockablePane(DockablePaneProviderData data)
        {
            _data = data;
            data.FrameworkElement = this;
            data.InitialState = new DockablePaneState();
            data.InitialState.DockPosition = DockPosition.Tabbed;
        }
    }
}
