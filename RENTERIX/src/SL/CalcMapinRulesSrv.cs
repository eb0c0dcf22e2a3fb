/*
 * Keeps one set of mapping rules in a static field shared by every instance of the service, and
 * reads and writes that set as XML in the add-in's data folder beside the assembly. LoadMapingFile
 * replaces the shared set with the file's contents, or with a new empty set when the file is
 * missing. SaveMappingRules writes the current set back and creates the folder first.
 * GetMapingFile, AddNewRule and the two lookups work only on the in-memory set, so a rule that is
 * added persists only after a later save.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using TCADCATCOM.DL.Models.CalcSettings;
using TCADCATCOM.SL;

namespace RENTERIX.SL
{
    public class CalcMapinRulesSrv : ICalcMapinRulesSrv
    {
        /// <summary>
        /// Because this field is static, a load or an added rule through one instance is seen by
        /// all instances; it starts as a new object, so it is not null before the first load.
        /// </summary>
        private static MappingRules _mappingRules = new MappingRules();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMapingFile()
        {
            String fileName = GetFullFileName();
            // A missing file is not an error: the shared set is reset, which also drops any rules
            // added since the last save.
            if (!File.Exists(fileName))
            {
                _mappingRules = new MappingRules();
                return;
            }
            using (StreamReader reader = new StreamReader(fileName))
            {
                _mappingRules = (MappingRules)new XmlSerializer(typeof(MappingRules)).Deserialize(reader);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveMappingRules()
        {
            String fileName = GetFullFileName();
            // StreamWriter cannot create a file in a folder that does not exist, so the folder is
            // created before opening it.
            InsureDirExists(Path.GetDirectoryName(fileName));
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                new XmlSerializer(typeof(MappingRules)).Serialize(writer, _mappingRules);
            }
        }
        /// <summary>
        /// The rules' file in the add-in's data folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFullFileName()
        {
            return Path.Combine(AssemblyDirectory, SD.APP_DATA_DIR_NAME, nameof(MappingRules) + ".xml");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void InsureDirExists(String dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        static private String AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return JALVORO.Utils.CatalogHelper.AssemblyDirectory;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MappingRules GetMapingFile()
        {
            return _mappingRules;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNewRule(RuleElement ruleElement)
        {
            // There is no duplicate check, so two rules with the same category, family and type
            // can both be stored; FindRuleElement then returns the one added first.
            _mappingRules.RuleElements.Add(ruleElement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleElement FindRuleElement(String categoryName, String familyName, String typeName)
        {
            // All three names must match with ordinal, case-sensitive string equality; if nothing
            // matches, the default value is returned.
            return _mappingRules.RuleElements.FirstOrDefault(r =>
                r.CategoryName == categoryName && r.FamilyName == familyName && r.TypeName == typeName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleElement FindRuleElementByTypeUID(String rvtTypeUID)
        {
            return _mappingRules.RuleElements.FirstOrDefault(r => r.RvtTypeUID == rvtTypeUID);
        }
    }
}
