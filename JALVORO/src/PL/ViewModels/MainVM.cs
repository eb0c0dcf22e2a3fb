using TCADCATCOM.PL.Models.DebugM;

namespace JALVORO.PL.ViewModels;

/// <summary>
/// The main panel's view model: the views of the pane share it, and the other view models name
/// it as their parent.
/// </summary>
public class MainVM : BaseVM
{
    object _infoChoice;
    ResultList1M _rL1 = new ResultList1M();
    bool _isProcessValid;
    bool _isViewAllElements;

    /// <summary>
    /// What the info button tells about: the content of the work view shown.
    /// </summary>
    public object InfoChoice
    {
        get => _infoChoice;
        set => SetProperty(ref _infoChoice, value);
    }

    /// <summary>
    /// The calculated work items the report view lays out by room.
    /// </summary>
    public ResultList1M rL1
    {
        get => _rL1;
        set => SetProperty(ref _rL1, value);
    }

    /// <summary>
    /// Whether the last calculation went through, so its scope can be offered again.
    /// </summary>
    public bool isProcessValid
    {
        get => _isProcessValid;
        set => SetProperty(ref _isProcessValid, value);
    }

    /// <summary>
    /// Whether the report takes all the elements of the view rather than the selected ones.
    /// </summary>
    public bool isViewAllElements
    {
        get => _isViewAllElements;
        set => SetProperty(ref _isViewAllElements, value);
    }
}
