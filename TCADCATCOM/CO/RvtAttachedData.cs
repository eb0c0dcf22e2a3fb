using System.Collections.Generic;

namespace TCADCATCOM.CO
{
    /// <summary>The catalog items a Revit element carries; stored as XML in the element's extensible storage.</summary>
    public class RvtAttachedData
    {
        public List<string> Ids { get; set; } = new List<string>();
    }
}
