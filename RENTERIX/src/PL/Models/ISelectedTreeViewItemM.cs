/*
 * Contract for a selection-tree node. Its Childs collection holds the concrete
 * SelectedTreeViewItemM type, not the interface.
 */
using System.Collections.ObjectModel;

namespace RENTERIX.PL.Models
{
    public interface ISelectedTreeViewItemM
    {
        ObservableCollection<SelectedTreeViewItemM> Childs { get; set; }
        string Title { get; set; }
        bool IsRvtObj { get; set; }
        bool IsVisible { get; set; }
        bool IsExpanded { get; set; }
        bool IsInstance { get; set; }
    }
}
