namespace TCADCATCOM.PL.Models
{
    /// <summary>An entry of a catalog item's context menu.</summary>
    public class MenuItemM : BaseM
    {
    }
}
