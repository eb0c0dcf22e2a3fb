namespace TCADCATCOM.Utils
{
    /// <summary>Whether a catalog command acts on the Revit element found by its id or on the element's type.</summary>
    public enum RvtCmdType
    {
        Instance = 0,
        Type = 1,
    }
}
