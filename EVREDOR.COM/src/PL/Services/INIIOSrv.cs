/*
 * Reads string values from a Teken.ini file kept in a Common folder that sits next to the folder
 * holding the assembly, using the Win32 private-profile API. Instance creates one object lazily
 * under a lock. GetCadAppVer, GetRvtAppVer and GetInfo all go through ReadValue, which builds the
 * path on each call and returns an empty string for a missing key or any failure.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;

namespace EVREDOR.COM.PL.Services
{
    public class INIIOSrv
    {

        #region Fileds
        static volatile INIIOSrv instance;
        static object syncRoot = new object();
        private static string IniFileName = "Teken.ini";
        private static string CommonDirName = "Common";
        #endregion

        #region API Methods
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(String section, String key, String val, String filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
        #endregion

        #region Private Properties
        /// <summary>
        /// CodeBase is a file URI; taking its Path and unescaping it turns, for example, %20 back
        /// into a space before the folder name is taken.
        /// </summary>
        private string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }
        #endregion

        #region Public Properties

        public static INIIOSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new INIIOSrv();
                    }
                }
                return instance;
            }

        }
        #endregion

        #region Conctructor
        private INIIOSrv() 
        { 

        }
        #endregion

        #region  Public Methodes

        /// <summary>
        /// Reads a key from the Version section; returns an empty string when the file or key is
        /// absent.
        /// </summary>
        public string GetCadAppVer()
        {
            string val = string.Empty;
            val = ReadValue("Version", "AutoCADProductVersion");
            return val;
        }


        public string GetRvtAppVer()
        {
            string val = string.Empty;
            val = ReadValue("Version", "RevitProductVersion");
            return val;
        }

        #endregion

        #region Get Collectized Client Info
        public string GetInfo(string section, string key)
        {
            string info = string.Empty;
            info = this.ReadValue(section, key);
            return info;

        }



        #endregion

        #region Private Methodes

        /// <summary>
        /// File path teken.ini
        /// </summary>
        private string GetIniFilePath()
        {
            string filePath = string.Empty;
            try
            {
                DirectoryInfo di = new DirectoryInfo(this.AssemblyDirectory);
                // For an assembly in C:\App\Bin this gives C:\App\Common\Teken.ini. A folder
                // without a parent makes di.Parent null, and that failure is rethrown as a plain
                // Exception.
                filePath = Path.Combine(di.Parent.FullName, CommonDirName, IniFileName);
            }
            catch 
            {
                throw new Exception("INI file not found");
            }
            
            return filePath;
        }

        private void WriteValue(string Section, string Key, string Value)
        {
            try
            {
                WritePrivateProfileString(Section, Key, Value, this.GetIniFilePath());
            }
            catch (Exception)
            {

            }
        }

        private string ReadValue(string Section, string Key)
        {
            string value = string.Empty;
            try
            {
                // The 255-character buffer caps values, so longer ones come back truncated, and a
                // missing key or file yields the empty default. The exception from GetIniFilePath
                // is caught here, so callers never see it.
                StringBuilder retVal = new StringBuilder(255);
                int size = GetPrivateProfileString(Section, Key, "", retVal, 255, this.GetIniFilePath());
                value = retVal.ToString();
            }
            catch (Exception)
            {
                
            }

            return value;
        }



        #endregion

    }
}
