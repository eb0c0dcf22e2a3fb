// Stand-in of the host program (Revit) API: the application object of a session (Document.Application).
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        /// <summary>Path of the shared parameter file; empty until one is chosen.</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file, or null when no file is set or it does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
                return null;
            return new DefinitionFile(SharedParametersFilename);
        }
    }
}
