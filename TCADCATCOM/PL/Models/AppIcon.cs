namespace TCADCATCOM.PL.Models
{
    /// <summary>An icon a catalog item shows.</summary>
    public class AppIcon
    {
    }
}
