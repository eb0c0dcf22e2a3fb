namespace TCADCATCOM.PL.Models
{
    /// <summary>A unit of the catalog that a catalog tree item is measured in.</summary>
    public class UnitsCatalogM : BaseM
    {
    }
}
