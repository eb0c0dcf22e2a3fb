/*
 * Two internal enums describe licensing: where a license is loaded from (built in, a separate
 * assembly, or disk) and the outcome of a license check.
 */
using System.Reflection;

namespace IntelliLock.Licensing
{
    internal enum LicenseLocation
    {
        [Obfuscation(
        Exclude = true,
        StripAfterObfuscation = false
        )]
        Inbuilt,
        [Obfuscation(
        Exclude = true,
        StripAfterObfuscation = false
        )]
        ExternalAssembly,
        [Obfuscation(
        Exclude = true,
        StripAfterObfuscation = false
        )]
        HDD
    }

    internal enum LicenseStatus
    {
        /// <summary>
        /// NotChecked is first, so a default status is 0 and reads as not yet checked, never as
        /// licensed.
        /// </summary>
        NotChecked,

        Licensed,
        EvaluationMode,
        EvaluationExpired,

        LicenseFileNotFound,

        HardwareNotMatched,
        InvalidSignature,
        ServerValidationFailed,
        Deactivated,
        Reactivated,

        FloatingLicenseUserExceeded,
        FloatingLicenseServerError,

        FullVersionExpired,
        FloatingLicenseServerTimeout
    }
}
