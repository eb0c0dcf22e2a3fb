using Newtonsoft.Json;

namespace ELLERIA.AUA.Core.Models
{
    /// <summary>
    /// Json file model for program.
    /// </summary>
    public class LocalAppInfo
    {
        [JsonProperty("company")]
        public string Company { get; set; }

        /// <summary>
        /// The file keys "title" and "location" differ from the property names, so renaming a key
        /// leaves that property null when existing files are read.
        /// </summary>
        [JsonProperty("title")]
        public string AppName { get; set; }

        [JsonProperty("location")]
        public string InstallationPath { get; set; }

        [JsonProperty("version")]
        public string InstalledVersion { get; set; }

        [JsonProperty("webapiaddress")]
        public string WebApiAddress { get; set; }
    }
}
