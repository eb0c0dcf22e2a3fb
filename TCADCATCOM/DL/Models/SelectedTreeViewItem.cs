namespace TCADCATCOM.DL.Models
{
    /// <summary>One catalog item (Id) on one Revit element (Value, the element's id).</summary>
    public class SelectedTreeViewItem
    {
        public string Id { get; set; }

        public string Value { get; set; }
    }
}
