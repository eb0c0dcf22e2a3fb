namespace TCADCATCOM.DL.Models.CalcSettings
{
    /// <summary>One Revit type (category, family, type and the type's unique id) and the catalog data its elements hold.</summary>
    public class RuleElement
    {
        public string CategoryName { get; set; }

        public string FamilyName { get; set; }

        public string TypeName { get; set; }

        public string RvtTypeUID { get; set; }

        /// <summary>The string the element keeps in its extensible storage.</summary>
        public string Data { get; set; }
    }
}
