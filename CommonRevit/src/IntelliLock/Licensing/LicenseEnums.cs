/*
 * Defines two internal enums: the possible outcomes of a license check, and the places a license
 * can be kept.
 */
using System.Reflection;


namespace IntelliLock.Licensing
{
    internal enum LicenseStatus
    {
        /// <summary>
        /// This is zero, so a status field reads NotChecked until some check assigns it.
        /// </summary>
        NotChecked = 0,
        Licensed = 1,
        EvaluationMode = 2,
        EvaluationExpired = 3,
        LicenseFileNotFound = 4,
        HardwareNotMatched = 5,
        InvalidSignature = 6,
        ServerValidationFailed = 7,
        Deactivated = 8,
        Reactivated = 9,
        FloatingLicenseUserExceeded = 10,
        FloatingLicenseServerError = 11,
        FullVersionExpired = 12,
        FloatingLicenseServerTimeout = 13,


    }

    /// <summary>
    /// These members have no explicit values, so Inbuilt is 0, ExternalAssembly is 1 and HDD is 2,
    /// and reordering them changes their codes.
    /// </summary>
    internal enum LicenseLocation
    {
        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        Inbuilt,
        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        ExternalAssembly,
        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        HDD
    }
}
