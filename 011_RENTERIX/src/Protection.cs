using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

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


        static bool LicPrevCheck = false;
        static LicFilePath LicConfig = null;
        #endregion

        #region Public


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetLicense()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ShowRegistrationForm()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool LoadProtectionRT()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool LoadProtectionRTWithForm()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLicDirPath()
        {
            return null;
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
        private static LicFilePath Read(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetLicFileName()
        {
            return null;
        }

        static string AssemblyDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Protection()
        {
        }
        #endregion

        #endregion
    }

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
