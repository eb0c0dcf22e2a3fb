/*
 * WPF page that Revit can host as a dockable pane. As an IDockablePaneProvider, it gets the pane's
 * setup data through SetupDockablePane and keeps it in a field. Both constructors only build the
 * XAML content.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using JALVORO.PL.ModelViews;
using JALVORO.PL.UICustomControls;
using JALVORO.RVT;
using RENTERIX.RVT;

namespace JALVORO.PL.Views
{
    /// <summary>
    ///     Interaction logic for HostView.xaml
    /// </summary>
    public partial class HostView : Page, Autodesk.Revit.UI.IDockablePaneProvider
    {
        public static readonly DependencyProperty DummyHostViewProperty =
            DependencyProperty.Register
            (nameof(DummyHostView), typeof(int), typeof(int), new UIPropertyMetadata(3));

        public int DummyHostView { get; set; }

        /// <summary>
        /// Holds the setup data that Revit passes in. It stays null until SetupDockablePane runs.
        /// </summary>
        private Autodesk.Revit.UI.DockablePaneProviderData _data = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HostView(Autodesk.Revit.UI.ExternalEvent exEvent, RvtRequestHandler handler)
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HostView()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FixAppLibraries()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupDockablePane(Autodesk.Revit.UI.DockablePaneProviderData data)
        {
            // Only stores the reference. No pane properties are set on the data here.
            this._data = data;
        }
    }
}
