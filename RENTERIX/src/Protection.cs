/*
 * Checks the add-in licence by reading lic.config as JSON from beside the add-in assembly, then
 * loading the licence DLL from the folder it names. It then calls a static method in that DLL by
 * reflection, passing the app name, version and folder. GetLicense caches only a successful
 * result, while ShowRegistrationForm calls the runtime's form variant on every call. Each failure
 * shows a Revit TaskDialog titled with the app name and yields false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace RENTERIX
{
    public class Protection
    {
        #region Laxense

        #region Const

        const string APP_NAME = "ELLERIA.BCM.ELVADEX";
        const string MSG_INF_APP_LICENSE_NOT_VALID = "Your Revit ELVADEX application license is not valid.";
        const string MSG_ERR_LIC_CONFIG_FILE_NOT_FOUND = "License configuration file not found.";
        const string MSG_ERR_LIC_FILE_NOT_FOUND = "License file not found.";

        const string Name = APP_NAME;
        const string Version = "2022.0.0.0";
        const string LicAsmName = "Olic.ClientCommon.CommonLic";
        const string LicAsmMethodNameWithForm = "GetLicense2";
        const string LicAsmMethodName = "GetLicense3";
        const string LicConfigName = "lic.config";
        const string LicDll = "Olic.ClientCommon.dll";


        /// <summary>
        /// Stays false until a check succeeds, so each failed check is retried on the next
        /// GetLicense call and shows its dialog again.
        /// </summary>
        static bool LicPrevCheck = false;
        /// <summary>
        /// Holds the most recently parsed config and is overwritten on every lookup.
        /// </summary>
        static JALVORO.LicFilePath LicConfig = null;
        #endregion

        #region Public


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetLicense()
        {
            // A licence found valid once is not checked again in this session.
            if (!LicPrevCheck)
                LicPrevCheck = LoadProtectionRT();
            return LicPrevCheck;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowRegistrationForm()
        {
            return LoadProtectionRTWithForm();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool LoadProtectionRT()
        {
            return CallLicRuntime(LicAsmMethodName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool LoadProtectionRTWithForm()
        {
            return CallLicRuntime(LicAsmMethodNameWithForm);
        }

        /// <summary>
        /// Loads the licence runtime from the licence folder named in lic.config beside the add-in and
        /// asks it; a missing configuration, runtime or refusal each tell the user and give false.
        /// </summary>
        static bool CallLicRuntime(string methodName)
        {
            string licDir = GetLicDirPath();
            if (licDir == null)
                return Refuse(MSG_ERR_LIC_CONFIG_FILE_NOT_FOUND);
            string dll = Path.Combine(licDir, LicDll);
            if (!File.Exists(dll))
                return Refuse(MSG_ERR_LIC_FILE_NOT_FOUND);
            // The target must be a public static method taking name, version and folder. GetType
            // with true throws if the type is missing, and a missing method leaves GetMethod
            // returning null, so Invoke fails. None of these exceptions are caught here.
            object valid = Assembly.LoadFrom(dll).GetType(LicAsmName, true).GetMethod(methodName).Invoke(null, new object[] { Name, Version, licDir });
            // Only a boxed true counts; false, null or any non-bool result goes to Refuse, which
            // always returns false.
            return valid is true || Refuse(MSG_INF_APP_LICENSE_NOT_VALID);
        }

        static bool Refuse(string msg)
        {
            TaskDialog.Show(Name, msg);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLicDirPath()
        {
            string path = Path.Combine(AssemblyDirectory, LicConfigName);
            if (!File.Exists(path))
                return null;
            LicConfig = Read(path);
            // A config file containing JSON null, or one without PathToLicDir, yields null and is
            // reported like a missing file. Malformed JSON throws from Read instead.
            return LicConfig?.PathToLicDir;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLicHelperPath(string version)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> ReadFileContent(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLicDirPath_OLD()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write(string path, LicFilePath model)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static JALVORO.LicFilePath Read(string path)
        {
            return JsonConvert.DeserializeObject<JALVORO.LicFilePath>(File.ReadAllText(path));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetLicFileName()
        {
            return null;
        }

        static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI; unescaping its path turns, for example, %20 back into a
                // space before the directory is taken.
                return Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Protection()
        {
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// This is a separate type from JALVORO.LicFilePath, which Read deserializes, so changing this
    /// class does not affect which licence folder is loaded.
    /// </summary>
    public class LicFilePath
    {
        public string PathToLicDir 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        string dir;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDefault()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicFilePath()
        {}
        
    }

}
