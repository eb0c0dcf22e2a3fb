/*
 * Maps a JSON object with lowercase keys onto properties through Newtonsoft.Json attributes. The
 * object describes an installed program, its web API address and its client's contact details.
 */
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
        /// Several keys, such as title here and location and version below, differ from their
        /// property names. The JSON must contain the attribute key, not the property name.
        /// </summary>
        [JsonProperty("title")]
        public string AppName { get; set; }

        [JsonProperty("location")]
        public string InstallationPath { get; set; }

        [JsonProperty("version")]
        public string InstalledVersion { get; set; }

        [JsonProperty("webapiaddress")]
        public string WebApiAddress { get; set; }

        [JsonProperty("clientid")]
        public string ClientId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("clientcompanyname")]
        public string ClientCompanyName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("firstname")]
        public string FirstName { get; set; }

        [JsonProperty("lastname")]
        public string LastName { get; set; }
    }
}
