/*
 * Declares two internal enums: one for where a license is kept and one for the outcome of a
 * license check. They hold values only and carry no logic.
 */
using System.Management;

using System.Security.Cryptography;

namespace IntelliLock.Licensing
{
    internal enum LicenseLocation
    {
        [System.Reflection.Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        Inbuilt,

        [System.Reflection.Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        ExternalAssembly,

        [System.Reflection.Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        HDD,
    }

    /// <summary>
    /// NotChecked is the first member and so the default value, which means a status that was never
    /// assigned reads as not checked.
    /// </summary>
    internal enum LicenseStatus
    {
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
        FloatingLicenseServerTimeout,
    }
}
