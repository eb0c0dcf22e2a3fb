/*
 * Declares two enumerations and no code that uses them: LicenseStatus, the possible results of a
 * license check, and LicenseLocation, the three places a license can be kept.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

#endregion

namespace IntelliLock.Licensing
{
    #region Enumerations

    /// <summary>
    /// Serializable lets a status value be saved or passed by .NET serialization, as its underlying
    /// integer.
    /// </summary>
    [Serializable()]
    internal enum LicenseStatus
    {
        /// <summary>
        /// NotChecked has the value zero, so it is the default of any unset LicenseStatus.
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
        FloatingLicenseServerTimeout,
    }

    internal enum LicenseLocation
    {
        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        Inbuilt,

        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        ExternalAssembly,

        [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
        HDD
    }

    #endregion
}
