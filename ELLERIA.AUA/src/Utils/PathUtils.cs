/*
 * Gives the folder of the executing assembly and an APP_DATA folder beneath it, and creates a
 * directory on request when it is missing.
 */
using System.IO;
using System.Reflection;

namespace ELLERIA.AUA.Utils
{
    public static class PathUtils
    {
        public static string AssemblyDir
        {
            get { return new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName; }
        }

        public const string APP_DATA_DIR_NAME = "APP_DATA";
        public static string AppDataDir { get { return System.IO.Path.Combine(AssemblyDir, APP_DATA_DIR_NAME); } }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so repeated calls do
        /// no harm.
        /// </summary>
        public static void InsureDirCreation(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
