using System;
using System.Collections.Generic;
using System.Reflection;

namespace EVREDOR.COM.PL.Utils
{
    /// <summary>
    /// Loads optional toolkit assemblies ahead of time. Any failure is ignored, and the result is
    /// always true.
    /// </summary>
    public class PatchLibs
    {
        /// <summary>
        /// Static list that keeps each loaded assembly once, no matter how often Patch runs.
        /// </summary>
        static List<Assembly> assemblies = new List<Assembly>();

        public static bool Patch()
        {
            //Add all or some more DLL here if somehow they are not loaded
            try
            {
                string[] libraries = {
                                                "System.Windows.Controls.Input.Toolkit",
                                                "System.Windows.Controls.Layout.Toolkit",
                                                "WPFToolkit"
                                  };
                // Each library is loaded inside its own try, so a missing one does not stop the
                // rest.
                foreach (string dll in libraries)
                {
                    //just try to load it without handling any exception and move to next DLL
                    try
                    {
                        LoadAssembly(dll);
                    }
                    catch (Exception exxx)
                    {

                    }
                }
            }
            catch (Exception ex1)
            {
            }
            return true;
        }

        static void LoadAssembly(String str)
        {
            // Assembly.Load with a simple name uses the normal probing rules and throws if the
            // assembly is not found.
            Assembly assembly = Assembly.Load(str);
            if (!assemblies.Contains(assembly))
                assemblies.Add(assembly);
        }

    }
}
