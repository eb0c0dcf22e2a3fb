using Autodesk.Revit.DB;
using System;
using System.IO;

namespace ELLERIA.REV.AArea.App.RevitDL.Helpers
{
    /// <summary>
    /// Contains extension methods for absolutely generic Revit Shared Parameter management.
    /// </summary>
    public static class RvtParamHelperCommon
    {
        /// <summary>
        /// Returns the current Revit Application's Shared Param File object.
        /// If the Application's current SharedParams File is not set,
        /// then this method will automatically create/specify an empty Shared Params file.
        /// </summary>
        public static DefinitionFile GetOrCreateSharedParamsFile(this Document doc)
        {
            DefinitionFile defFile;
            var app = doc.Application;
            string sharedParamsFileName = String.Empty;
            try
            {
                sharedParamsFileName = app.SharedParametersFilename;

                if (String.IsNullOrEmpty(sharedParamsFileName))
                {
                    // If Revit Application's user has not yet set desired SharedParams.txt File path,
                    //	then automatically set to the default location.
                    sharedParamsFileName = GetDefaultLocation("Shared_Parameters.txt");

                    FileInfo fileInfo = new FileInfo(sharedParamsFileName);
                    if (!fileInfo.Exists) // Check to see if assigned path exists.
                    {
                        // File.Create leaves the file open; it must be closed here so the host can
                        // read it when it opens the shared parameter file below.
                        var file = File.Create(sharedParamsFileName);
                        file.Close();
                    }
                    // The path is set only when none was configured, so a user's chosen file is
                    // never replaced; the default name is used even if the file already existed.
                    app.SharedParametersFilename = sharedParamsFileName;
                }
                defFile = app.OpenSharedParameterFile(); // Open SharedParameterFile.

            }
            catch (Exception ex)
            {
                // The original exception type and stack are dropped; callers only see this generic
                // Exception with the inner message appended.
                throw new Exception("Error loading Shared Parameter text file: " + ex.Message);
            }

            return defFile;
        }

        /// <summary>
        /// Returns the newly created/accessed DefinitionGroup object 
        /// </summary>
        public static DefinitionGroup GetOrCreateSharedParamsGroup(this DefinitionFile defFile, string grpName)
        {
            try
            {
                // The group indexer yields null rather than throwing when no group has this name,
                // so a missing group is created on the next line.
                DefinitionGroup grp = defFile.Groups[grpName];
                grp ??= defFile.Groups.Create(grpName);
                return grp;
            }
            catch (Exception ex)
            {
                throw new Exception("Error creating or retrieving Definition Group: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the default path to store any shared param files.
        /// </summary>
        public static string GetDefaultLocation(string name = "Shared_Parameters.txt")
        {
            var location = String.Empty;
            // Path.GetTempPath ends with a directory separator, so Combine yields e.g.
            // "<temp>\Shared_Parameters.txt".
            location = Path.GetTempPath();
            return Path.Combine(location, name);
        }
    }
}
