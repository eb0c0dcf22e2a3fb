using TCADCATCOM.DL.Models.CalcSettings;

namespace TCADCATCOM.SL
{
    /// <summary>Keeps the mapping rules in their file.</summary>
    public interface ICalcMapinRulesSrv
    {
        void LoadMapingFile();

        void SaveMappingRules();

        MappingRules GetMapingFile();

        void AddNewRule(RuleElement ruleElement);

        RuleElement FindRuleElement(string categoryName, string familyName, string typeName);

        RuleElement FindRuleElementByTypeUID(string rvtTypeUID);
    }
}
