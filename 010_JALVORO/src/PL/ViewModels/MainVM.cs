namespace JALVORO.PL.ViewModels;

/// <summary>
/// The main panel's view model: the views of the pane share it, and the other view models name
/// it as their parent.
/// </summary>
public class MainVM : BaseVM
{
    object _infoChoice;

    /// <summary>
    /// What the info button tells about: the content of the work view shown.
    /// </summary>
    public object InfoChoice
    {
        get => _infoChoice;
        set => SetProperty(ref _infoChoice, value);
    }
}
