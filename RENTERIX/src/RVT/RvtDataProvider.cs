namespace RENTERIX.RVT
{
    /// <summary>
    /// Provides the Revit model's data to the pane.
    /// </summary>
    public class RvtDataProvider
    {
    }
}
