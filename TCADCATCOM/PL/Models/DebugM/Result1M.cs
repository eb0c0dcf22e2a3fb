namespace TCADCATCOM.PL.Models.DebugM
{
    /// <summary>
    /// One calculated work item of the report: the room it is in, the works parameter it was
    /// measured by and that parameter's value and dimension.
    /// </summary>
    public class Result1M
    {
        public string ROOM_NAME { get; set; }

        public string WORKS_PARAMETR_CATEGORY { get; set; }

        public string WORKS_PARAMETR_VALUE { get; set; }

        public string TARGET_PARAMETR_DIMENSION { get; set; }
    }
}
