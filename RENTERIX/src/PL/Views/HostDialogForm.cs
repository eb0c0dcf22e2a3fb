namespace RENTERIX.PL.Views
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using JALVORO.PL.Views;

    /// <summary>
    /// This is a Windows Forms dialog that hosts WPF content through eHost, which fills the whole
    /// form.
    /// </summary>
    public class HostDialogForm : Form
    {
        private System.ComponentModel.IContainer components;
        private string _app_path;
        private static string _img_dir;

        public ElementHost eHost;

        private bool _isClosed;

        /// <summary>
        /// The dispatcher of the thread that made the form: the view models close the form through it.
        /// </summary>
        public Dispatcher Dispatcher { get; } = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// What the dialog hands back: the dialog result first, then a value; null when it ended
        /// with no result.
        /// </summary>
        public object[] DialogResults { get; private set; }

        public HostDialogForm()
        {
            InitializeComponent();
        }

        public void SetDialogResults(object[] results)
        {
            DialogResults = results;
        }

        /// <summary>
        /// Keeps the results and, when the first one is a dialog result, ends the dialog with it.
        /// </summary>
        public void ProcessAndPassResults(object[] results)
        {
            SetDialogResults(results);
            if (results?[0] is DialogResult dialogResult)
            {
                DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// Closes the form once: a call made while it closes or after it has closed does nothing.
        /// </summary>
        public void CloseDialog()
        {
            if (!_isClosed)
            {
                Close();
            }
        }

        /// <summary>
        /// Shows the view the form holds as a modal dialog; the view hears when the form has closed.
        /// True when the dialog ended accepted (OK).
        /// </summary>
        public bool _ShowDialogTrue(BaseDialogView view)
        {
            view.HostForm = this;
            FormClosed += delegate { view.RaiseClosed(); };
            return ShowDialog() == DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _isClosed = true;
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The icon is optional, and the constructor passes none, so the default form icon stays.
        /// </summary>
        private void InitializeComponent(Icon icon = null)
        {
            this.eHost = new ElementHost();
            this.SuspendLayout();

            this.eHost.Dock = DockStyle.Fill;
            this.eHost.Location = new Point(0, 0);
            this.eHost.Name = "eHost";

            if (icon != null)
            {
                this.Icon = icon;
            }

            this.Controls.Add(this.eHost);
            this.Name = "HostDialogForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The image is encoded to BMP in memory and then copied into a new Bitmap. A Bitmap read
        /// from a stream needs that stream kept open, and this stream is disposed on return.
        /// </summary>
        private Bitmap BitmapImage2Bitmap(BitmapImage bitmapImage)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapImage));
                enc.Save(outStream);
                Bitmap bitmap = new Bitmap(outStream);
                return new Bitmap(bitmap);
            }
        }
    }
}
