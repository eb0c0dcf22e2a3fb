namespace JALVORO.PL.Views
{
    /// <summary>
    /// Shared base for views shown as dialogs, separating them from pane views.
    /// </summary>
    public class BaseDialogView : BaseView
    { }
}
