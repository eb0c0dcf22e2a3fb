using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TCADCATCOM.DL.Models
{
    /// <summary>A catalog's metadata as the catalog server sends it: its name, version and date;
    /// the other fields are kept as they come.</summary>
    public class CatalogInfo
    {
        public string CatalogName { get; set; }

        public string Version { get; set; }

        public string CreatedOn { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> Data { get; set; } = new Dictionary<string, JToken>();
    }
}
