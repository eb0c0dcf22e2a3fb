namespace JALVORO.DM
{
    /// <summary>
    /// What a catalog section is mapped to in Revit: a category and the name of an element in it.
    /// </summary>
    public class AppMapSettingsM
    {
        public AppMapSettingsM(CategoryM category, string itemName)
        {
            Category = category;
            ItemName = itemName;
        }

        public CategoryM Category { get; }

        public string ItemName { get; }
    }
}
