using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TCADCATCOM.DL.Models
{
    /// <summary>A catalog as the catalog server sends it; the fields are kept as they come, so a
    /// saved catalog loses nothing.</summary>
    public class Catalog
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Data { get; set; } = new Dictionary<string, JToken>();
    }
}
