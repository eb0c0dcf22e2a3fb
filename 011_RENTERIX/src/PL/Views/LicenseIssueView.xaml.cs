namespace RENTERIX.PL.Views
{
    using System.Windows;

    public partial class LicenseIssueView : BaseDialogView
    {
        private string _app_path;
        private string _img_dir;

        public LicenseIssueView()
        {
            InitializeComponent();

            // Pressing the left button anywhere on the view drags the window.
            MouseLeftButtonDown += delegate { DragMove(); };

            // The view model receives this view.
            DataContext = new LicenseIssueViewModel(this);

            This.Loaded += This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
