using System.Collections.Generic;

namespace TCADCATCOM.DL.Models.CalcSettings
{
    /// <summary>The rules that map Revit types to the catalog data their elements hold; kept as an XML file.</summary>
    public class MappingRules
    {
        public List<RuleElement> RuleElements { get; set; } = new List<RuleElement>();
    }
}
