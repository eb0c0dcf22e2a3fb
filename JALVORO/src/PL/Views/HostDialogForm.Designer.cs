using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms.Integration;

namespace JALVORO.PL.Views
{
    public class HostDialogForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ElementHost eHost;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HostDialogForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes components and settings for the host form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // eHost
            // 
            this.eHost = new ElementHost();
            this.Controls.Add(this.eHost);
            this.eHost.BackColor = System.Drawing.Color.Black;
            this.eHost.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // HostDialogForm
            // 
            this.ClientSize = new System.Drawing.Size(1264, 681);
            this.MinimumSize = new System.Drawing.Size(1274, 720);
            this.Name = "HostDialogForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
