using System.Windows.Controls;
using System.Windows.Input;
using JALVORO.PL.ViewModels;

namespace JALVORO.PL.Views
{
    /// <summary>
    /// Common root for all add-in views so hosts can treat them as one type.
    /// </summary>
    public class BaseView : UserControl
    {
        private static readonly MainVM _mainVM = new MainVM();

        /// <summary>
        /// The main panel's view model, one for all the views.
        /// </summary>
        protected MainVM context => _mainVM;

        /// <summary>
        /// The dialog form that shows this view; null while the view is not shown as a dialog.
        /// </summary>
        internal RENTERIX.PL.Views.HostDialogForm HostForm { get; set; }

        /// <summary>
        /// Accepts the view and closes the dialog that shows it: the dialog ends with OK. A view
        /// shown in no dialog stays as it is.
        /// </summary>
        protected void AcceptAndClose()
        {
            HostForm?.ProcessAndPassResults(new object[] { System.Windows.Forms.DialogResult.OK, null });
            HostForm?.CloseDialog();
        }

        /// <summary>
        /// The key that ends the view goes no further.
        /// </summary>
        protected void AcceptAndClose(KeyEventArgs e)
        {
            AcceptAndClose();
            e.Handled = true;
        }
    }
}
