using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using TCADCATCOM.DL.Models.CalcSettings;
using TCADCATCOM.SL;

namespace RENTERIX.SL
{
    public class CalcMapinRulesSrv : ICalcMapinRulesSrv
    {
        private static MappingRules _mappingRules = new MappingRules();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMapingFile()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveMappingRules()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFullFileName()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void InsureDirExists(String dirPath)
        {
        }

        static private String AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MappingRules GetMapingFile()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewRule(RuleElement ruleElement)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleElement FindRuleElement(String categoryName, String familyName, String typeName)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleElement FindRuleElementByTypeUID(String rvtTypeUID)
        {
            return null;
        }
    }
}
