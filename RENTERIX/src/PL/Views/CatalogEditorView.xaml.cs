/*
 * Binds a dialog view to the inherited context and sends both window closing and the Escape key to
 * the base class's AcceptAndClose.
 */
namespace RENTERIX.PL.Views
{
    using JALVORO.PL.Views;

    public partial class CatalogEditorView : BaseDialogView
    {
        public CatalogEditorView()
        {
            InitializeComponent();

            DataContext = context;

            // Closing the window by any means runs AcceptAndClose, and Escape does the same.
            Closed += delegate
            {
                AcceptAndClose();
            };

            KeyDown += delegate (object sender, System.Windows.Input.KeyEventArgs e)
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Escape:
                        // This overload receives the key event, while the Closed handler calls the
                        // parameterless one.
                        AcceptAndClose(e);
                        break;
                }
            };
        }
    }
}
