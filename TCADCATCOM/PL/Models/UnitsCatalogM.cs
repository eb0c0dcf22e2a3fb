namespace TCADCATCOM.PL.Models
{
    /// <summary>A unit of the catalog.</summary>
    public class UnitsCatalogM : BaseM
    {
    }
}
