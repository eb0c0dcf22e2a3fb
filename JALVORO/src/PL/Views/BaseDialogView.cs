using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace JALVORO.PL.Views
{
    /// <summary>
    /// Shared base for views shown as dialogs, separating them from pane views.
    /// </summary>
    public class BaseDialogView : BaseView
    {
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Raised once the dialog that shows the view has closed.
        /// </summary>
        public event EventHandler Closed;

        internal void RaiseClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the dialog that shows the view, with no result of its own.
        /// </summary>
        public void Close()
        {
            HostForm?.CloseDialog();
        }

        /// <summary>
        /// Moves the dialog with the mouse while the left button is held, as dragging its title bar
        /// does.
        /// </summary>
        public void DragMove()
        {
            if (HostForm != null)
            {
                ReleaseCapture();
                SendMessage(HostForm.Handle, WM_NCLBUTTONDOWN, (IntPtr)HTCAPTION, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Escape closes the dialog.
        /// </summary>
        protected void BaseDialogView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        protected void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
