namespace RENTERIX.PL.Views
{
    using System.Windows;

    using JALVORO.PL.Views;

    using RENTERIX.PL.ViewModels;

    public partial class LicenseIssueView : BaseDialogView
    {
        private string _app_path;
        private string _img_dir;

        public LicenseIssueView()
        {
            InitializeComponent();

            // Pressing the left button anywhere on the view drags the window.
            MouseLeftButtonDown += delegate { DragMove(); };

            // The view model starts with the licence message; the one who shows the view may change it.
            DataContext = new LicenseIssueVM(MSG.MSG_WRN_LICENSE_ERROR);

            This.Loaded += This_Loaded;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
