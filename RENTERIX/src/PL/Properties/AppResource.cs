namespace RENTERIX.PL.Properties
{
    /// <summary>
    /// The add-in's interface texts. Their resource file is not in the repo, so each text is its
    /// own name.
    /// </summary>
    public static class AppResource
    {
        public static string RU_InfoButton1 => nameof(RU_InfoButton1);
    }
}
