/*
 * Defines the application settings service behind IAppSettingsSrv, whose Read and Write take the
 * assembly directory used to place the settings file. As shown, the static App property and Read
 * both return null, and Write returns true without using its model or directory, so no settings
 * object comes back from this class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using TCADCATCOM.DL.Models;
using TCADCATCOM.SL;
using Formatting = Newtonsoft.Json.Formatting;
using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace RENTERIX.SL
{
    public class AppSettingsSrv : IAppSettingsSrv
    {
        private const String _fileName = "app_settings.json";
        private static readonly Object syncRoot = new Object();

        private static volatile AppSettingsSrv _instance;

        /// <summary>
        /// The getter returns null, so any caller that dereferences App must check for null first.
        /// </summary>
        public static IAppSettingsSrv App
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppSettingsSrv()
        {
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppSettings Read(String assemblyDirectory)
        {
            return null;
        }


        /// <summary>
        /// A true result here does not show that anything reached disk, because the body ignores
        /// both model and assemblyDirectory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Write(AppSettings model, String assemblyDirectory)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetCatalogFullFileName()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetFullFileName(string assemblyDirectory)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void InsureDirExists(String dirPath)
        {
        }
    }
}
