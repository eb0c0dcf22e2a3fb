namespace JALVORO.UIClasses.PropItems
{
    /// <summary>
    /// An element picked in Revit: the category it is drawn in and its name.
    /// </summary>
    public class PropItem
    {
        public PropItem(string itemGeometryType, string itemName)
        {
            ItemGeometryType = itemGeometryType;
            ItemName = itemName;
        }

        public string ItemGeometryType { get; }

        public string ItemName { get; }
    }
}
