using System.IO;
using Newtonsoft.Json;

namespace ELLERIA.AUA.Services
{
    /// <summary>
    /// Service class used for work with Json converting of files
    /// </summary>
    public class JsonSrv : IJsonSrv
    {
        #region SINGLETON implementation
        private static IJsonSrv instance = null;
        private static readonly object padlock = new object();

        private JsonSrv()
        {

        }

        /// <summary>
        /// By calling get for this property will result
        /// in creation of JsonSrv instance if
        /// there is not one already created
        /// </summary>
        public static IJsonSrv Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new JsonSrv();
                        }
                    }
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Serializes an object to a Json
        /// </summary>
        /// <param name="model">
        /// The object to be serialized
        /// </param>
        /// <param name="formatting">
        /// Formatting enum type
        /// </param>
        /// <typeparam name="T">
        /// Generic type for the method
        /// </typeparam>
        /// <returns>
        /// A string that represents the object serialized
        /// </returns>
        public string Get<T>(T model, Formatting formatting = Formatting.Indented)
        {
            // To deserialize, the type argument must be written out, as in Get<Foo>(json). Without
            // it, a string argument is inferred as T and sent to this serializing overload
            // instead.
            return JsonConvert.SerializeObject(model, formatting);
        }

        /// <summary>
        /// Serializes a string (JSON) into a certain type
        /// </summary>
        /// <param name="json">
        /// The string that represents the serialized data
        /// </param>
        /// <typeparam name="T">
        /// Generic type for the method
        /// </typeparam>
        /// <returns>
        /// </returns>
        public T Get<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Serializes the contents of a Json file
        /// into a certain type
        /// </summary>
        /// <param name="jsonFilePath">
        /// The Json file path
        /// </param>
        /// <typeparam name="T">
        /// Generic type for the method
        /// </typeparam>
        /// <returns>
        /// </returns>
        public T Read<T>(string jsonFilePath)
        {
            T result;

            // File.Open with only a FileMode opens the file for read and write with no sharing, so
            // a read-only file or one held open elsewhere makes this throw. A missing file also
            // throws.
            using (FileStream fs = File.Open(jsonFilePath, FileMode.Open))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    using (JsonReader reader = new JsonTextReader(sr))
                    {
                        // A serializer created this way does not pick up
                        // JsonConvert.DefaultSettings, so its behaviour can differ from the Get
                        // overloads.
                        JsonSerializer serializer = new JsonSerializer();

                        result = serializer.Deserialize<T>(reader);
                    }
                }
            }

            return result;
        }
    }
}
