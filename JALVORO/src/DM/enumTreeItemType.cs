namespace JALVORO.DM
{
    /// <summary>
    /// What a catalog tree item stands for.
    /// </summary>
    public enum enumTreeItemType
    {
        /// <summary>No kind given.</summary>
        None,

        /// <summary>A section of the catalog that a Revit family stands for.</summary>
        SectionItem,
    }
}
