namespace TCADCATCOM.PL.Models
{
    /// <summary>A unit of Revit, by its type id.</summary>
    public class UnitsRvtM : BaseM
    {
        public string RvtUnit { get; set; }
    }
}
