namespace RENTERIX.PL.Views
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using System.Windows.Media.Imaging;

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

        public HostDialogForm()
        {
            InitializeComponent();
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
