using System.IO;
using Newtonsoft.Json;

namespace RENTERIX.SL
{
    /// <summary>
    /// The add-in's one instance of its configuration, read once from the settings file beside the
    /// add-in.
    /// </summary>
    public class App : SingletonBase<App>
    {
        public const string CONFIG_FILE_NAME = "JALVORO.config.json";

        private App()
        {
            Configuration = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(Path.Combine(JALVORO.HostApp.AssemblyDirectory, CONFIG_FILE_NAME)));
        }

        public Configuration Configuration { get; }
    }
}
