/*
 * Saves objects as indented JSON files and loads them back with Json.NET. Both directions first
 * create the folder that holds the target file. The default folders are taken from the running
 * assembly's directory.
 */
using System.IO;
using Newtonsoft.Json;

namespace EVREDOR.COM.PL.Utils
{
    public static class DataIO
    {
        public static string WorkingFolder = Path.Combine(PathHelper.AssemblyDirectory, "App_Data");
        public static string AssemblyFolder = PathHelper.AssemblyDirectory;
        /// <summary>
        /// The type parameter T is not used here; the runtime type of obj drives serialization.
        /// File.CreateText replaces any existing file at path.
        /// </summary>
        public static void Write<T>(object obj, string path)
        {
            CreateDirIfNotExist(path);

            using (StreamWriter file = File.CreateText(path))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Formatting = Formatting.Indented;
                serializer.Serialize(file, obj);
            }
        }

        public static T Read<T>(string path)
        {
            object retval = null;
            // Only the folder is created, not the file, so a missing file still makes
            // File.OpenText throw FileNotFoundException.
            CreateDirIfNotExist(path);

            using (StreamReader file = File.OpenText(path))
            {
                JsonSerializer serializer = new JsonSerializer();
                retval = (T)serializer.Deserialize(file, typeof(T));
            }
            return (T)retval;
        }

        private static void CreateDirIfNotExist(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            DirectoryInfo di = fi.Directory;
            if (!di.Exists)
                di.Create();//create file path if isn't exist
        }
    }

}
