namespace TCADCATCOM.DL.Models.CalcSettings
{
    /// <summary>A catalog item as a Revit element carries it.</summary>
    public class CatalogElement
    {
        public string Id { get; set; }
    }
}
