using System.Collections.Generic;

namespace TCADCATCOM.DL.Models
{
    /// <summary>The catalog items that the selected Revit elements carry.</summary>
    public class SelectedCatalogTreeViewItem
    {
        public List<SelectedTreeViewItem> SelectedTreeViewItems { get; set; } = new List<SelectedTreeViewItem>();
    }
}
