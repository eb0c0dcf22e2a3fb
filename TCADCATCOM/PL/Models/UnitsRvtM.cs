namespace TCADCATCOM.PL.Models
{
    /// <summary>A unit of Revit.</summary>
    public class UnitsRvtM : BaseM
    {
    }
}
