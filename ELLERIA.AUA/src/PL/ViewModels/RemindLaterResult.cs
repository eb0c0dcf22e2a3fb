namespace ELLERIA.AUA.PL.ViewModels
{
    /// <summary>
    /// The user's choice in the remind-later dialog (RemindLaterDialogVM.Result).
    /// </summary>
    public enum RemindLaterResult
    {
        RemindLater,
        UpdateNow,
        Skip
    }
}
