/*
 * Finds the folder of the running assembly by turning its CodeBase URI into an unescaped path, so
 * %20 becomes a space, and taking that path's directory name.
 */
using System;
using System.IO;
using System.Reflection;

namespace EVREDOR.COM.PL.Utils
{
    public static class PathHelper
    {

        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

    }
}
