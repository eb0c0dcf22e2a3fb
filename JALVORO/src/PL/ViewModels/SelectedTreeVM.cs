using RENTERIX.PL.Models;

namespace JALVORO.PL.ViewModels;

/// <summary>
/// The view model of the selected tree dialog: the tree item chosen in it.
/// </summary>
public class SelectedTreeVM : BaseDialogVM
{
    TreeItemM _currentTreeItem;

    public TreeItemM CurrentTreeItem
    {
        get => _currentTreeItem;
        set => SetProperty(ref _currentTreeItem, value);
    }
}
