// Stand-in of the suite library's obfuscated string constants (TCADCATCOM.CU.Z*): their values are
// hidden and not in the repo, so each holds a neutral placeholder, decoding nothing.
namespace TCADCATCOM
{
    /// <summary>
    /// The library's obfuscated string constants. Their values are hidden and not in the repo; each
    /// holds a neutral placeholder, its own name.
    /// </summary>
    public static class CU
    {
        public const string ZA = nameof(ZA);
        public const string ZC = nameof(ZC);
        public const string ZD = nameof(ZD);
        public const string ZE = nameof(ZE);
        public const string ZF = nameof(ZF);
        public const string ZG = nameof(ZG);
        public const string ZH = nameof(ZH);
        public const string ZL = nameof(ZL);

        public static string ZR() => nameof(ZR);
    }
}
