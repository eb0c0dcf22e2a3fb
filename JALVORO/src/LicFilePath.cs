/*
 * Holds a directory path that defaults to CU.ZL under the add-in's assembly folder and reads back
 * as empty once that folder is found missing.
 */
using System.IO;
using JALVORO;
using TCADCATCOM;

namespace JALVORO
{
public class LicFilePath
{
    string _pathToLicDir;
    public string PathToLicDir
    {
        get
        {
            // A null or empty path is returned as it is, without touching the disk.
            if (string.IsNullOrEmpty(_pathToLicDir))
            
                return _pathToLicDir;

            // A missing directory clears the field, so every later read returns empty without
            // checking again.
            if (!Directory.Exists(_pathToLicDir))
                return _pathToLicDir = "";

            return _pathToLicDir;
        }
        set
        {
           _pathToLicDir = value;
        }
    }

    public LicFilePath() => SetDefault();

    public void SetDefault()
    {
        PathToLicDir = Path.Combine(HostApp.AssemblyDirectory, CU.ZL);
    }
}
}
